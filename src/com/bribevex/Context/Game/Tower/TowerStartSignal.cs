/*
 * Parameterless signal type that the Tower context is started with.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Tower
{
    public class TowerStartSignal : Signal
    {
    }
}
