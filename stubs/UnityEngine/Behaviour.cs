// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled; drives Awake/OnEnable/OnDisable/OnDestroy.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value) { if (go != null && go.activeInHierarchy) Woken(); }
                else Disabled();
            }
        }
        public bool isActiveAndEnabled { get { return live; } }

        internal void Woken()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Awoken(this);
                EngineLoop.Call(this, "Awake");
            }
            if (on && !live && !destroyed && go.activeInHierarchy)
            {
                live = true;
                EngineLoop.Call(this, "OnEnable");
            }
        }

        internal void Disabled()
        {
            if (!live) return;
            live = false;
            EngineLoop.Call(this, "OnDisable");
        }

        internal override void Removed()
        {
            if (destroyed) return;
            Disabled();
            if (this is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
            if (awoken) EngineLoop.Call(this, "OnDestroy");
            base.Removed();
        }
    }
}
