// Joins the areas of the simulator stand-in (see Simulator.cs) and runs its clock.
using System.Threading;

namespace SimulatorStandIn
{
    public sealed partial class Simulator
    {
        /// <summary>
        /// Milliseconds of one simulation frame.
        /// </summary>
        internal const int FrameMilliseconds = 50;

        private Timer clock;
        private int frame;

        partial void RegisterHandlers()
        {
            LoadData();
            RegisterEventHandlers();
            RegisterDataHandlers();
            RegisterSystemHandlers();
            RegisterWorldHandlers();
        }

        partial void Forget(Client client)
        {
            ForgetEvents(client);
            ForgetData(client);
            ForgetSystem(client);
            ForgetWorld(client);
        }

        partial void StartTimers()
        {
            clock = new Timer(_ => Frame(), null, FrameMilliseconds, FrameMilliseconds);
        }

        partial void StopTimers()
        {
            clock?.Dispose();
            lock (state)
            {
                Stopping();
            }
        }

        /// <summary>
        /// One simulation frame: the frame periods every time, the second period every
        /// 1000 / FrameMilliseconds frames.
        /// </summary>
        private void Frame()
        {
            lock (state)
            {
                if (!running)
                {
                    return;
                }
                frame++;
                EventPeriod(frame);
                DataPeriod(PeriodVisualFrame);
                DataPeriod(PeriodSimFrame);
                ClientDataPeriod(PeriodVisualFrame);
                if (frame % (1000 / FrameMilliseconds) == 0)
                {
                    DataPeriod(PeriodSecond);
                    ClientDataPeriod(PeriodSecond);
                    FacilityPeriod();
                }
            }
        }
    }
}
