/*
 * Abstract bases for scrolling-notice mediators and views. Subclasses receive GuangBoModel and
 * GuangBoSignalManager through [Inject] properties rather than constructing them.
 */
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.Context.Game.GuangBo;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace com.bribevex.Context.Game.GuangBo
{
	public abstract class GuangBoBaseUIMediator : UIMediator
	{
		[Inject]
		public GuangBoModel Model { get; set; }
		[Inject]
		public GuangBoSignalManager SignalManager { get; set; }
	}
	
	public abstract class GuangBoBaseUIView : UIView
	{
		[Inject]
		public GuangBoModel Model { get; set; }
		[Inject]
		public GuangBoSignalManager SignalManager { get; set; }
	}
}
