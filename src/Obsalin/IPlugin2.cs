/*
 * The contract through which the host program drives one account's plug-in.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }
}
