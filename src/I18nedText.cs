/*
 * MonoBehaviour that writes a localized message into the nearest Text on this object or a parent.
 * In Start it looks up the accessor and the context dispatcher if injection has not supplied them,
 * subscribes to "Setting_LocaleChanged" and renders once. OnDestroy unsubscribes. SetParams and
 * SetMessage change the arguments or code and re-render immediately.
 */
using UnityEngine;
using com.bribevex.Common;
using strange.extensions.injector.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;
using strange.extensions.context.api;

/**
 * 国际化的Text对象
 */
public class I18nedText : MonoBehaviour
{

	public string MessageCode;
	public bool isParamText;
	public object[] MessageArgs;

	[Inject]
	private MessageSourceAccessor MessageSourceAccessor
	{
		get;
		set;
	}

	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher EventDispatcher { get; set; }

	/// <summary>
	/// 初始化
	/// </summary>
	void Start ()
	{
		if (this.MessageSourceAccessor == null) {
			this.MessageSourceAccessor = StrangeIocUtils.GetInstance<MessageSourceAccessor> ();
		}

		if (EventDispatcher == null) {
			EventDispatcher = StrangeIocUtils.GetContextDispatcher ();
		}

		if (EventDispatcher != null) {
			// 注册全局事件
			EventDispatcher.AddListener ("Setting_LocaleChanged", OnLocaleChanged);
		}

		UpdateText ();
	}

	public void SetParams(params object[] args)
	{
		MessageArgs = args;
		OnLocaleChanged ();
	}

	public void SetMessage(string messageCode, params object[] args)
	{
		MessageCode = messageCode;
		MessageArgs = args;
		OnLocaleChanged ();
	}


	void OnLocaleChanged() {
		UpdateText ();
	}

	void OnDestroy() {
		if (EventDispatcher != null) {
			EventDispatcher.RemoveListener ("Setting_LocaleChanged", OnLocaleChanged);
		}
	}

    /// <summary>
    /// 用Message内容 => 目标Text对象
    /// </summary>
    void UpdateText()
    {
        var text = getMessage();
        if (text != null)
        {
			// GetComponentInParent checks this GameObject first, then walks up through its
			// parents.
			var text2 = gameObject.GetComponentInParent<Text>();
            if (text2 != null)
            {
				text2.text = text;
            }
        }
     }




	private string getMessage() 
	{
		// When no arguments are set, a text marked isParamText is formatted with a single space as
		// its argument. Otherwise the message is fetched with no arguments.
		if (StringUtils.HasText (MessageCode) && MessageSourceAccessor != null) {
			if (MessageArgs != null) {
				return MessageSourceAccessor.GetMessage (MessageCode, MessageArgs);
			} else if(isParamText){
				return MessageSourceAccessor.GetMessage (MessageCode, " ");
			}
			else {
				return MessageSourceAccessor.GetMessage (MessageCode);
			}
		}
		return null;
	}

}
