using System.Collections;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// An actor made from a prefab path, placed under a camera at a given local placement.
    /// </summary>
    public class ActorController : IActorController
    {
        private readonly string _prefabPath;
        private readonly Camera _camera;
        private readonly TransformHelper.TransformData _placement;
        private bool _destroyed;
        private GameObject _gameObject;

        public ActorController(string prefabPath, Camera camera, TransformHelper.TransformData placement)
        {
            _prefabPath = prefabPath;
            _camera = camera;
            _placement = placement;
        }

        // Spawns the model on the next frame; nothing if the actor was destroyed meanwhile.
        public IEnumerator InstantiateAsync(bool active, PrefabPoolManager poolManager, PrefabPoolManager.PrefabPriority priority)
        {
            yield return null;
            if (_destroyed)
            {
                yield break;
            }
            _gameObject = poolManager.Spawn(_prefabPath, _camera != null ? _camera.transform : null);
            if (_gameObject != null)
            {
                if (_placement != null)
                {
                    _placement.ApplyTo(_gameObject.transform);
                }
                _gameObject.SetActive(active);
            }
        }

        public void DestroyObject()
        {
            _destroyed = true;
            GameObjectHelper.DestroyImmediate(_gameObject);
            _gameObject = null;
        }
    }
}
