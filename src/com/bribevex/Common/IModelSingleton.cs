namespace com.bribevex.Common
{
    /// <summary>
    /// Lifecycle of a model singleton; ModelManager calls each step on every model.
    /// </summary>
    public interface IModelSingleton
    {
        void Init();
        void Clear();
        void OnLoadData();
        void OnHumanLogin();
        void OnHumanLoginAfter();
        void AfterEnterHallScene();
        void Tick(float deltaTimeInSecond);
    }
}
