/*
 * Registers the arena module with a StrangeIoC context. The view gets its mediator, the setup
 * event gets ArenaCommand, and the manager, properties and data store become singletons. It then
 * registers five request and reply type pairs by message name on the shared two-way mapping, and
 * finally creates ArenaManager.
 */
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace RedArena
{
    public class ArenaConfiguration
    {
        public void DoContextConfig(MVCSContext context)
        {
            var crossInjectionBinder = context.InjectionBinder;
            var mediationBinder = context.MediationBinder;
            var commandBinder = context.CommandBinder;

            mediationBinder.Bind<ArenaView>().To<ArenaMediator>();
            commandBinder.Bind(ArenaEventType.CommandSetup).To<ArenaCommand>();

            // These singleton bindings must exist before the final GetInstance call, which builds
            // ArenaManager during configuration rather than on first injection.
            crossInjectionBinder.Bind<ArenaManager>().ToSingleton();
            crossInjectionBinder.Bind<ArenaProperties>().ToSingleton();
            crossInjectionBinder.Bind<ArenaDataStore>().ToSingleton();

            //设置消息通信协议
            TwoWayMessageMapping mapping = crossInjectionBinder.GetInstance<TwoWayMessageMapping>();
            // Each entry ties a message name to the client request type and the server reply type
            // used for it.
            mapping.AddMapping("redArena_getRedArena", typeof(CsArenaGetArena), typeof(ScArenaGetArena));
            mapping.AddMapping("redArena_addTicket", typeof(CsArenaAddTicket), typeof(ScArenaAddTicket));
            mapping.AddMapping("redArena_getTargetUsers", typeof(CsArenaGetTargetUsers), typeof(ScArenaGetTargetUsers));
            mapping.AddMapping("redArena_attackTarget", typeof(CsArenaAttackTarget), typeof(ScArenaAttackTarget));
            mapping.AddMapping("redArena_checkHeartBeat", typeof(CsArenaCheckHeartBeat), typeof(ScArenaCheckHeartBeat));

            //启动初始化
            context.InjectionBinder.GetInstance<ArenaManager>();
        }
    }
}
