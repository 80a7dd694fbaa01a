/*
 * Tower start command whose Execute body is empty, so running it changes nothing.
 */
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Tower
{
	using strange.extensions.command.impl;
	
	public class TowerStartCommand : CommandBase
	{
		public override void Execute()
		{
		}

	}
}
