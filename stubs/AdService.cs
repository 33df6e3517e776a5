// Stand-in for the ad service that the 002 client ServiceReference2.MSadClient calls: its one
// operation, GetTen, answers an empty list (an empty response string) in the "MSad" namespace.
namespace Stubs
{
    public sealed class AdService : SoapStandIn
    {
        public AdService(int port) : base(port, "MSad")
        {
        }

        protected override string Answer(string operation) => "<response></response>";
    }
}
