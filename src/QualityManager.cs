/*
 * Reads the device DPI at Awake and maps a quality level (0–5) to a render-resolution scale. The
 * level is stored in PlayerPrefs and applied through Screen.SetResolution together with fixed
 * frame-rate settings. Update keeps a smoothed FPS estimate. Call LoadSettings after Awake,
 * because Scale depends on BASE_DPI, which Awake sets.
 */
namespace RallaLia.DiceBreaker
{
using UnityEngine;
using UnityEngine.UI;

public class QualityManager : Singleton<QualityManager>
{
	private const string QUALITY = "QUALITY";
	public const int TARGET_FPS = 60;
	public const float MIN_DPI = 100f;

	public Text FpsText;
	public GameObject Canvas;

	private int _quality = -1;
	private Resolution _baseResolution;
	private float _deltaTime;

	public static float FPS { get; private set; }

	private static float _baseDPI;
	public static float BASE_DPI { get
		{
			return _baseDPI;
		} private set
		{
			_baseDPI = value;
		} }
	public static float DPI
	{
		get
		{
			return BASE_DPI * Instance.Scale;
		}
	}

	private float Scale
	{
		get
		{
			float min = Mathf.Min(BASE_DPI / 2f, QualityManager.MIN_DPI);
			float max = BASE_DPI;
			// Example with BASE_DPI 400: min is min(200, 100) = 100. Quality 3 lerps to 100 + 300
			// × 0.6 = 280, and 280 / 400 gives 0.7. The result is then rounded to one decimal.
			float dpi = Mathf.Lerp(min, max, (float)Quality / (float)MaxQuality);
			dpi /= max;
			dpi = Mathf.Round(dpi * 10f) / 10f;
			return dpi;
		}
	}

	public override void Awake()
	{
		base.Awake();

		BASE_DPI = GetDPI();
		_baseResolution = Screen.currentResolution;
		// The Canvas is switched off at startup.
		Canvas.SetActive(false);
	}

	public void LoadSettings()
	{
		// The fallback reads Quality, which on first use replaces the -1 sentinel with MaxQuality,
		// so a fresh install starts at the highest quality.
		Quality = PlayerPrefs.GetInt(QUALITY, Quality);

		SaveSettings();
		ApplySettings();
	}

	public int Quality
	{
		get
		{
			// A negative value marks "not yet set" and is replaced lazily.
			if (_quality < 0) { _quality = MaxQuality; }
			return _quality;
		}
		set
		{
			if (_quality == value) { return; }
			_quality = value;
		}
	}

	public int MinQuality { get { return 0; } }
	public int MaxQuality { get { return 5; } }

	public void SaveSettings()
	{
		// This writes the field directly, so it stores -1 if Quality has never been read.
		PlayerPrefs.SetInt(QUALITY, _quality);
	}

	public void ApplySettings()
	{
		// Scaling always starts from the resolution captured in Awake, so applying settings
		// repeatedly does not shrink the resolution further each time.
		Screen.SetResolution(Mathf.RoundToInt(_baseResolution.width * Scale), Mathf.RoundToInt(_baseResolution.height * Scale), true, TARGET_FPS);

		Application.targetFrameRate = TARGET_FPS;
		QualitySettings.maxQueuedFrames = 1;
		QualitySettings.vSyncCount = 0;

		QualitySettings.antiAliasing = 2;
	}

	void Update()
	{
		// This is an exponential moving average with weight 0.1. An average of 0.02 s and a frame
		// of 0.03 s gives 0.021 s, which reads as about 47.6 FPS.
		_deltaTime += (Time.deltaTime - _deltaTime) * 0.1f;

		FPS = 1.0f / _deltaTime;
	}

	private float GetDPI()
	{
		// native code to get accurate android dpi
		AndroidJavaClass uc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = uc.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		currentActivity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call("getMetrics", metrics);

		float _xdpi = metrics.Get<float>("xdpi");
		float _ydpi = metrics.Get<float>("ydpi");

		// The horizontal and vertical DPI are averaged. A result under MIN_DPI is replaced by
		// Unity's Screen.dpi.
		float dpi = (_xdpi + _ydpi) * 0.5f;

		if (dpi < MIN_DPI) { return Screen.dpi; }
		return dpi;
	}
}
}
