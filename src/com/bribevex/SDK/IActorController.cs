using System.Collections;

namespace com.bribevex.SDK
{
    /// <summary>
    /// A model (actor) shown in the world or in a UI 3D view.
    /// </summary>
    public interface IActorController
    {
        IEnumerator InstantiateAsync(bool active, PrefabPoolManager poolManager, PrefabPoolManager.PrefabPriority priority);

        void DestroyObject();
    }
}
