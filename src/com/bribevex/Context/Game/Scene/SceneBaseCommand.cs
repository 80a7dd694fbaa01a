/*
 * Base for scene commands that gives each subclass the injected SceneModel and SceneSignalManager,
 * which it reads and dispatches through.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseCommand : CommandBase
    {
        [Inject]
        public SceneModel Model { get; set; } = null;
        [Inject]
        public SceneSignalManager SignalManager { get; set; } = null;
    }
}
