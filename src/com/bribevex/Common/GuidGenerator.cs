namespace com.bribevex.Common
{
    // Ids unique within one run: increasing from 1.
    public class GuidGenerator
    {
        private long _last;

        public long Next()
        {
            return ++_last;
        }
    }
}
