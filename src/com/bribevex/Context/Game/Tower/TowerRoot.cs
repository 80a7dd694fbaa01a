/*
 * Scene object whose Awake creates the Tower context around itself.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Tower
{
    public class TowerRoot : ContextRoot<TowerRoot,TowerContext> {

        void Awake()
        {
            Context = new TowerContext(this);
        }
    }
}
