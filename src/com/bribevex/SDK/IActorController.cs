using System.Collections;

namespace com.bribevex.SDK
{
    // A model (actor) shown in the world or in a UI 3D view.
    public interface IActorController
    {
        IEnumerator InstantiateAsync(bool active, PrefabPoolManager poolManager, PrefabPoolManager.PrefabPriority priority);

        void DestroyObject();
    }
}
