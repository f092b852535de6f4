/*
 * Lazily builds one shared proxy holding a BotService client, so every caller of Instance reuses
 * the same client.
 */
namespace BatchCompletor
{
   public sealed class BotServiceProxy
    {
        private static readonly object SyncRoot = new object();
        private static volatile BotServiceProxy _instance;
        public BotService.BotServiceClient Client;

        private BotServiceProxy()
        {
            this.Client = new BotService.BotServiceClient();

        }

        public static BotServiceProxy Instance
        {
            get
            {
                if (_instance != null) return _instance;
                lock (SyncRoot)
                {
                    // Rechecked under the lock because another thread may have created the proxy
                    // while this one waited.
                    if (_instance == null)
                        _instance = new BotServiceProxy();
                }
                return _instance;
            }
        }
    }
}
