/*
 * Builds the localized message lookup. Every string definition from GameDefManager is registered
 * under simplified Chinese and English in a static message source, which is then exposed through a
 * MessageSourceAccessor. It works either through injection, where Initialize runs after both
 * properties are set, or through Create, which sets them by hand and calls Initialize itself.
 */
using com.bribevex.Common;


    public class I18nFactoryBean
    {
        private StaticMessageSource _messageSource;
        private MessageSourceAccessor _messageSourceAccessor;

        public static I18nFactoryBean Create(GameProperties GameProperties,GameDefManager GameDefManager)
        {
            var i18n = new I18nFactoryBean()
            {
                GameProperties = GameProperties,
                GameDefManager = GameDefManager
            };
            i18n.Initialize();
            return i18n;
        }

        [Inject]
        public GameProperties GameProperties { get; set; }

        [Inject]
        public GameDefManager GameDefManager { get; set; }

        public MessageSourceAccessor MessageSourceAccessor { get { return _messageSourceAccessor; } }

        [PostConstruct]
        public void Initialize()
        {
            StaticMessageSource messageSource = new StaticMessageSource();

            foreach (var item in GameDefManager.GetStringItems())
            {
                AddMessageTo(messageSource, item.code, Locale.SIMPLIFIED_CHINESE, item.zhcnValue);
                AddMessageTo(messageSource, item.code, Locale.ENGLISH, item.enValue);
            }

            _messageSource = messageSource;
            _messageSourceAccessor = new MessageSourceAccessor(messageSource, null);
        }

        /// <summary>
        /// Entries whose code or text fails StringUtils.HasText are skipped, so a missing
        /// translation leaves that locale without the key.
        /// </summary>
        private void AddMessageTo(StaticMessageSource source, string code, string locale, string msg)
        {
            if (StringUtils.HasText(code) && StringUtils.HasText(msg))
            {
                source.AddMessage(code, locale, msg);
            }
        }
    }
