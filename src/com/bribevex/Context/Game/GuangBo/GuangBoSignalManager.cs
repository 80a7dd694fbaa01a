/*
 * Groups the scrolling-notice signals in one singleton. The command group holds two string
 * signals: GuangBoColumnSignal, which GuangBoModel dispatches with the notice text, and
 * TopNoticeSignal. The view and service groups declare no signals. GuangBoStartSignal is a
 * separate parameterless signal type.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context;

namespace com.bribevex.Context.Game.GuangBo
{
	public class GuangBoStartSignal: Signal
	{
	}
}

namespace com.bribevex.Context.Game.GuangBo
{
	public class GuangBoSignalManager : Singleton<GuangBoSignalManager>
	{
        public class CommandManager
        {
			public readonly Signal<string> GuangBoColumnSignal = new Signal<string>();
			public readonly Signal<string> TopNoticeSignal = new Signal<string>();
		}
		
        public class ViewManager
        {
		}
		
        public class ServiceManager
        {
        }
		
		public readonly CommandManager CommandSignalManager = new CommandManager();
		public readonly ViewManager ViewSignalManager = new ViewManager();
		public readonly ServiceManager ServiceSignalManager = new ServiceManager();
	}
}
