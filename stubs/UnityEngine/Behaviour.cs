// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken;
        internal bool started;
        internal bool onEnableSent;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag != value)
                {
                    enabledFlag = value;
                    StandIn.Engine.RefreshEnabled(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && awoken && !dying && !destroyed && go.awake; }
        }
    }
}
