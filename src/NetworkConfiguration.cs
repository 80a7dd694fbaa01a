/*
 * Registers the message-networking pieces in the injection container: the op code mapping table, a
 * named event dispatcher for server messages, GameHttpService2 as the HTTP service, and the
 * handler and sender singletons. InstantiateBeans then sets the service URL and creates the
 * handler eagerly.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

public class NetworkConfiguration
{
	private static readonly string Test001Url = "http://10.5.19.251:8080/api/messages";
	private static readonly string TestUrl = "https://ball2k-test.example/api/messages";		   
	private static readonly string ProdUrl = "https://ball2k-prod.example/api/messages";

	public void DoContextConfig(MVCSContext context) {
		
		// Mapping
		var messageMapping = newTwoWayMessageMapping();
		// ToValue binds this one prebuilt mapping instance, so every injection shares the same
		// tables.
		context.InjectionBinder.Bind<TwoWayMessageMapping> ().ToValue (messageMapping);

		// The dispatcher is bound by name, so only injections that ask for MESSAGE_DISPATCHER
		// receive it. The HTTP service dispatches decoded replies on it.
		context.InjectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>().ToSingleton().ToName(Ball2kContextKeys.MESSAGE_DISPATCHER);

		// The cast in InstantiateBeans depends on this binding being GameHttpService2.
		context.InjectionBinder.Bind<IGameHttpService> ().To<GameHttpService2> ().ToSingleton ();
		context.InjectionBinder.Bind<Ball2kMessageHandler> ().ToSingleton ();
		context.InjectionBinder.Bind<Ball2kMessageSender> ().ToSingleton ();

		InstantiateBeans(context);
	}

	public void InstantiateBeans(MVCSContext context)
	{
		var url = ProdUrl;
		if (Debug.isDebugBuild) {
			url = TestUrl;
		}
		else {
			url = ProdUrl;
		}
		url = com.bribevex.Common.ConfigManager.AppInfoConfig.ServerBaseURL + "api/messages";

		((GameHttpService2)context.InjectionBinder.GetInstance<IGameHttpService>()).ServiceUrl = url;
		// Resolving the handler singleton here creates it during configuration rather than at its
		// first injection.
		context.InjectionBinder.GetInstance<Ball2kMessageHandler>();
	}

	private TwoWayMessageMapping newTwoWayMessageMapping ()
	{
		var mapping = new TwoWayMessageMapping();

		mapping.AddMapping (MessageTypeEum.account_sign_in_social, typeof(CsAccountSignInSocial), typeof(ScAccountSignInSocial));

		// system_error has no client type, so only its server-to-client side is registered,
		// because MessageMapping skips the null type.
		mapping.AddMapping (MessageTypeEum.system_error, null, typeof(ScSystemError));

		mapping.AddMapping(MessageTypeEum.Ball_getMyEat, typeof(CsBallGetMyEat), typeof(ScBallGetMyEat));
		mapping.AddMapping(MessageTypeEum.Ball_getBallState, typeof(CsBallGetBallState), typeof(ScBallGetBalltate));
		mapping.AddMapping(MessageTypeEum.Ball_openBall, typeof(CsBall_openBall), typeof(ScBall_openBall));
		mapping.AddMapping(MessageTypeEum.Ball_Withdraw, typeof(CsBallWithdraw), typeof(ScBallWithdraw));
		mapping.AddMapping(MessageTypeEum.Ball_getKnapsackOrders, typeof(CsKnapsackOrdersHistory), typeof(ScKnapsackOrdersHistory));

		mapping.AddMapping(MessageTypeEum.system_getGameOptionValue, typeof(CsSystem_VersionController), typeof(ScSystem_VersionController));

		mapping.AddMapping(MessageTypeEum.account_connectSocial, typeof(CsAccountConnectSocial), typeof(ScAccountConnectSocial));
		mapping.AddMapping(MessageTypeEum.account_getSocialConnections, typeof(CsAccountGetSocialConnections), typeof(ScAccountGetSocialConnections));
				
		return mapping;
	}

}
