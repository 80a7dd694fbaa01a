/*
 * Base mediator that keeps bound UI Text labels filled with localized strings from the injected
 * MessageSourceAccessor. BindLabelText records a Text with its message code and fills it at once.
 * While LocaleChangedSupport is on, a "Setting_LocaleChanged" event refills every bound label and
 * then calls the overridable OnLocaleChanged with the new locale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using com.bribevex.Common;

public class I18nSupportedMediator : EventMediator
{
	bool _localeChangedSupport;
	/// <summary>
	/// Items are never removed, so binding the same Text twice makes it refresh twice per locale
	/// change.
	/// </summary>
	IList<I18nTextItem> _i18NTextItems = new List<I18nTextItem> ();

	private class I18nTextItem {
		public readonly Text TextObj;
		public readonly string Code;

		public I18nTextItem(Text textObj, string code) {
			TextObj = textObj;
			Code = code;
		}
	}

	[Inject]
	public MessageSourceAccessor MessageSourceAccessor { get; set; }

	protected string getString (string code, params object[] args) {
		if (MessageSourceAccessor == null) {
			Debug.LogWarning("[I18nSupportedMediator] MessageSourceAccessor Null");
			return null;
		}			
		return MessageSourceAccessor.GetMessage (code, args);
	}

	protected bool LocaleChangedSupport {
		get { 
			return _localeChangedSupport;
		}

		set {
			// The early return keeps repeated sets from adding the listener twice or removing one
			// that was never added.
			if (value == _localeChangedSupport)
				return;

			_localeChangedSupport = value;

			if (_localeChangedSupport == true) {
				dispatcher.AddListener("Setting_LocaleChanged", OnLocaleChanged0);
			} else {
				dispatcher.RemoveListener("Setting_LocaleChanged", OnLocaleChanged0);
			}
		}
	}

	private void OnLocaleChanged0(IEvent e) {
		UpdateLabelTexts ();
		// The event data must be the locale string. Labels are refreshed before subclasses see the
		// change.
		OnLocaleChanged((string) e.data);
	}

	protected virtual void OnLocaleChanged(string locale)
	{
	}

	protected void BindLabelText(Text textObject, string code)
	{
		if (textObject == null)
			return;
		var item = new I18nTextItem (textObject, code);
		_i18NTextItems.Add (item);
		UpdateLabelTexts (item);
	}

	protected void BindLabelText (GameObject gameObject, string code) {
		if (gameObject == null)
			return;
		
		var text = gameObject.GetComponent<UnityEngine.UI.Text>();
		if (text != null)
		{
			BindLabelText (text, code);
			return;
		}
	}
	
	/// <summary>
	/// A Text is resolved in this order: the component itself, a Text on the same GameObject, then
	/// the first Text in its children. Nothing is bound if none is found.
	/// </summary>
	protected void BindLabelText (Component component, string code){
		
		if (component == null)
			return;
		
		UnityEngine.UI.Text text;
		
		if ((text = component as UnityEngine.UI.Text) != null) {
			BindLabelText (text, code);
			return;
		}

		text = component.GetComponent<UnityEngine.UI.Text>();
		if (text != null)
		{
			BindLabelText (text, code);
			return;
		}
		
		text = component.GetComponentInChildren<UnityEngine.UI.Text>();
		if (text != null)
		{
			BindLabelText (text, code);
			return;
		}
	}

	private void UpdateLabelTexts () {
		foreach (var i in _i18NTextItems) {
			UpdateLabelTexts (i);
		}
	}
	
	private void UpdateLabelTexts (I18nTextItem text) {
		// Labels whose Text is gone or whose code is empty are skipped. A null from getString is
		// written to the label as it is.
		if (text != null && text.TextObj != null && StringUtils.HasText(text.Code)) {		
			text.TextObj.text = getString(text.Code);
		}
	}

}
