// Stand-ins for the devices the programs talk to: one console program, the device named by the
// first argument. Each device is a class in this folder with a Start/Stop pair that tests call too.
namespace Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string device = args.Length > 0 ? args[0] : "";
            string[] rest = args.Skip(1).ToArray();
            switch (device)
            {
                case "netmodule":
                    return NetModuleStub.Main_NetModule(rest);
                case "waveboard":
                    return WaveBoardStub.Run(rest);
                case "laser":
                    return LaserStub.Run(rest);
                default:
                    Console.WriteLine("usage: Stubs <device> [options]");
                    return 1;
            }
        }
    }
}
