// Stand-in for admob.Admob (Admob plugin, a service we cannot have): a loaded interstitial is ready until shown, showing it closes it at once; banners are printed.
using UnityEngine;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        private static Admob _instance;

        private string _bannerId;
        private string _interstitialId;
        private bool _testing;
        private bool _interstitialReady;

        public event AdmobEventHandler interstitialEventHandler;

        public static Admob Instance()
        {
            if (_instance == null)
            {
                _instance = new Admob();
            }
            return _instance;
        }

        public void initAdmob(string bannerID, string fullID)
        {
            _bannerId = bannerID;
            _interstitialId = fullID;
        }

        public void setTesting(bool v)
        {
            _testing = v;
        }

        public void loadInterstitial()
        {
            _interstitialReady = true;
        }

        public bool isInterstitialReady()
        {
            return _interstitialReady;
        }

        /// <summary>
        /// This stub raises onAdClosed synchronously, inside this call, and raises no other ad
        /// event; the real plugin shows an ad and reports its closing later.
        /// </summary>
        public void showInterstitial()
        {
            if (!_interstitialReady)
            {
                return;
            }
            _interstitialReady = false;
            Debug.Log(string.Format("Admob: interstitial '{0}' shown{1}", _interstitialId, _testing ? " (test ad)" : ""));
            if (interstitialEventHandler != null)
            {
                interstitialEventHandler(AdmobEvent.onAdClosed, "");
            }
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Debug.Log(string.Format("Admob: banner '{0}' ({1}, {2} x {3}) shown at position {4}{5}", instanceName, _bannerId, size.Width, size.Height, position, _testing ? " (test ad)" : ""));
        }

        public void removeBanner(string instanceName)
        {
            Debug.Log(string.Format("Admob: banner '{0}' removed", instanceName));
        }
    }
}
