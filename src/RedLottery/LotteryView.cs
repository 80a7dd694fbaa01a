/*
 * Holds Inspector references to the four lottery pages and exposes them read-only. Init fills the
 * welcome, home and rule references, when left empty, by searching child objects including
 * inactive ones. ReturnAnyViewGameObjectActive reports whether any page is currently visible.
 */
using UnityEngine;

namespace RedLottery
{
    public class LotteryView : strange.extensions.mediation.impl.View
    {
        [SerializeField]
        private WelcomeView _welcomeView;

        [SerializeField]
        private HomeView _homeView;

        [SerializeField]
        private HistoryView _historyView;

        [SerializeField]
        private RuleView _ruleView;

        public WelcomeView welcomeView
        {
            get { return _welcomeView; }
        }

        public HomeView homeView
        {
            get { return _homeView; }
        }

        public HistoryView historyView
        {
            get { return _historyView; }
        }

        public RuleView ruleView
        {
            get { return _ruleView; }
        }

        public void Init()
        {
            if (_welcomeView == null)
            {
                // Passing true includes inactive children; pages stay hidden until opened, and a
                // plain search would miss them.
                _welcomeView = GetComponentInChildren<WelcomeView>(true);
            }

            if (_homeView == null)
            {
                _homeView = GetComponentInChildren<HomeView>(true);
            }

            if (_ruleView == null)
            {
                _ruleView = GetComponentInChildren<RuleView>(true);
            }
        }
        /// <summary>
        /// 确认是否有显示界面.
        /// </summary>
        /// <returns></returns>
        public bool ReturnAnyViewGameObjectActive()
        {
            // activeInHierarchy is true only when the page and all its parents are active, and the
            // checks stop at the first visible page; a page reference that is still null throws
            // here.
            if (welcomeView.gameObject.activeInHierarchy)
                return true;


            if (homeView.gameObject.activeInHierarchy)
                return true;


            if (historyView.gameObject.activeInHierarchy)
                return true;


            if (ruleView.gameObject.activeInHierarchy)
                return true;
            return false;
        }
    
    }
}
