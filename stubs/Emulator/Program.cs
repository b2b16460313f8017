// A stand-in of the phone, for running the app on this machine: starts the app through the
// Device, prints the screen, and takes "tap N", "back", "start" and "quit" from standard input.
namespace Microsoft.Phone.Emulator
{
    using System;

    internal static class Program
    {
        private static void Main(string[] args)
        {
            Device.Launch(typeof(Shortcuts.App).Assembly, args.Length > 0 ? args[0] : null);
            Device.Pump();
            Console.WriteLine(Device.Screen());

            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                int number;
                if (line == "back")
                {
                    Device.Back();
                }
                else if (line == "start")
                {
                    Device.Start();
                }
                else if (!line.StartsWith("tap ") || !int.TryParse(line.Substring(4), out number) || !Device.Tap(number))
                {
                    Console.WriteLine("? " + line + " (tap N, back, start or quit)");
                }

                Device.Pump();
                Console.WriteLine(Device.Screen());
            }
        }
    }
}
