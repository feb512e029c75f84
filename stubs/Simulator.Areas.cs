// Joins the areas of the simulator stand-in (see Simulator.cs).
namespace SimulatorStandIn
{
    public sealed partial class Simulator
    {
        partial void RegisterHandlers()
        {
            RegisterEventHandlers();
        }

        partial void Forget(Client client)
        {
            ForgetEvents(client);
        }
    }
}
