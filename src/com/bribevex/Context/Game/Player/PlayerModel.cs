/*
 * Player data singleton that exposes init, clear, data-load, login, hall-entry and tick hooks.
 * Every one of these bodies is empty, so calling any of them changes no state and has no effect.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerModel : Singleton<PlayerModel>,
        IModelSingleton
    {
        #region 初始化

        public void Init()
        {
        }

        public void Clear()
        {

        }

        #endregion

        #region 生命周期方法回调
        public void OnLoadData()
        {
          
        }
        //玩家进入游戏前数据更新
        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }
        //玩家进入游戏后数据更新
        public void OnHumanLoginAfter()
        {

        }


        #endregion
     
        public void AfterEnterHallScene()
        {
          
        }
    
        public void Tick(float deltaTimeInSecond)
        {
        }
    }
}
