/*
 * Contract for objects switched on and off by paired calls.
 */
namespace DynamicData
{
    interface IActivatable
    {
        void Activate();
        void Deactivate();
    }
}
