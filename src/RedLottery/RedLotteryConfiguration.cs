/*
 * Registers the lottery with a StrangeIoC MVCS context. LotteryView is mediated by
 * LotteryMediator, CommandSetup runs LotteryCommand, and LotteryManager and LotteryProperties
 * become singletons. The definition repositories come from a factory that maps each entity type to
 * its table in the lottery metadata file. The quest repositories come from a default factory, and
 * each repository instance is bound as a singleton value.
 */
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using Mmo.Data;

namespace RedLottery
{
    public class RedLotteryConfiguration
    {
        public void DoContextConfig(MVCSContext context)
        {
            IInjectionBinder injectionBinder = context.InjectionBinder;
            var mediationBinder = context.MediationBinder;
            ICommandBinder commandBinder = context.CommandBinder;

            mediationBinder.Bind<LotteryView>().To<LotteryMediator>();

            commandBinder.Bind(LotteryEventType.CommandSetup).To<LotteryCommand>();
            injectionBinder.Bind<LotteryManager>().ToSingleton();
            injectionBinder.Bind<LotteryProperties>().ToSingleton();

            
            var configRepoFactory = CreateConfigRepoFactory();
            // 配置数据仓库
            injectionBinder.Bind<NpcDefRepository>().ToValue(configRepoFactory.GetRepository<NpcDefRepository>()).ToSingleton();
            injectionBinder.Bind<RoundDefRepository>().ToValue(configRepoFactory.GetRepository<RoundDefRepository>()).ToSingleton();
            
            var defRepoFactory = new DefaultRepositoryFactory();
            defRepoFactory.GetRepository<UserQuestRepository>();
            // 缓存数据仓库
            injectionBinder.Bind<UserQuestRepository>().ToValue(defRepoFactory.GetRepository<UserQuestRepository>()).ToSingleton();
            injectionBinder.Bind<UserQuestResultRepository>().ToValue(defRepoFactory.GetRepository<UserQuestResultRepository>()).ToSingleton();

        }

        private IRepositoryFactory CreateConfigRepoFactory()
        {
            var factory = new GameDefRepositoryFactory();
            // These key spaces match the ones named on the NpcDef and RoundDef attributes.
            factory.AddConfigTableMeta(typeof(NpcDef), "Config/metadata-lottery", "lotteryNpcs");
            factory.AddConfigTableMeta(typeof(RoundDef), "Config/metadata-lottery", "lotteryRounds");
            return factory;
        }
    }
}
