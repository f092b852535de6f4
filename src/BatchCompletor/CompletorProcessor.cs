/*
 * Asks the factory for the completor matching the mode, start and offset, then runs its Compute.
 */
namespace BatchCompletor
{
    public class CompletorProcessor
    {
        public void Process(string mode,int start,int offset)
        {
            CompletorBuilder completor = CompletorPhoto.CompletorFactoryFabric.Instance.Get(mode,start,offset);
            completor.Compute();
        }
    }
}
