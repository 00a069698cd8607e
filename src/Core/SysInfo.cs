/*
 * Plain holder of device, graphics and processor properties, named like Unity's SystemInfo
 * members. It has no logic, so whoever creates it must fill the fields.
 */
using UnityEngine;

namespace RallaLia.DiceBreaker.Core
{
    /// <summary>
    /// Every field is public and mutable and starts at the language default: null, zero or false.
    /// </summary>
    public class SysInfo
    {
        public string deviceModel;
        public string deviceName;
        public string deviceType;
        public string deviceUniqueIdentifier;
        public int graphicsDeviceID;
        public string graphicsDeviceName;
        public string graphicsDeviceType;
        public string graphicsDeviceVendor;
        public int graphicsDeviceVendorID;
        public string graphicsDeviceVersion;
        public int graphicsMemorySize;
        public bool graphicsMultiThreaded;
        public int graphicsShaderLevel;
        public int maxTextureSize;
        public string npotSupport;
        public string operatingSystem;
        public int processorCount;
        public int processorFrequency;
        public string processorType;
        public int supportedRenderTargetCount;
        public bool supports3DTextures;
        public bool supportsAccelerometer;
        public bool supportsAudio;
        public bool supportsComputeShaders;
        public bool supportsGyroscope;
        public bool supportsImageEffects;
        public bool supportsInstancing;
        public bool supportsLocationService;
        public bool supportsRawShadowDepthSampling;
        public bool supportsRenderTextures;
        public bool supportsRenderToCubemap;
        public bool supportsShadows;
        public bool supportsSparseTextures;
        /// <summary>
        /// Kept as an int, unlike the other supports fields, which are bools.
        /// </summary>
        public int supportsStencil;
        public bool supportsVibration;
        public int systemMemorySize;
    }
}
