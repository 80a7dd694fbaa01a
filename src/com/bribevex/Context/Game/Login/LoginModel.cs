using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// The sign-in state: the last native SDK answer, the account, and the step into the game once the
    /// server's LOGIN reply is stored.
    /// </summary>
    public class LoginModel : Singleton<LoginModel>
    {
        public SDKData SDKData;
        public string AccountId;
        public string Password;

        /// <summary>
        /// Whether the controllable client notices may play in the notice column.
        /// </summary>
        public bool IsGuangBoShow = true;

        /// <summary>
        /// Called after the LOGIN reply: runs the models' login steps, then changes to the hall scene
        /// with the TowerMain screen; the models hear AfterEnterHallScene when the change has ended.
        /// </summary>
        public void GotoLogin()
        {
            ModelManager.OnHumanLogin();
            ModelManager.OnHumanLoginAfter();
            Singleton<SceneSignalManager>.Instance.CommandSignalManager.ChangeSceneSignal.Dispatch(new ChangeSceneCommand.CommandParam
            {
                SceneId = SceneId.Hall,
                UIName = UIDefine.Name.TowerMain,
                EndAction = ModelManager.AfterEnterHallScene
            });
        }
    }
}
