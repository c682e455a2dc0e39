// The example host: does the host's part and no more. It loads the plug-in as the point-of-sale
// program would and turns typed cashier actions into the host's calls, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Brarovo.Front.Api;
using Brarovo.Front.Api.ElavonPaymentPlugin;

internal static class Program
{
    private const string Commands = "Commands: pay SUM ORDER | menu | x | z | return SUM | culture NAME | quit";

    private static void Main(string[] args)
    {
        // The host is built before the plug-in because its constructor installs the host's
        // services into PluginContext, which the plug-in uses as soon as it is created. The data
        // folder is the first argument, or "data" under the current directory, made absolute.
        var host = new StandInHost(Path.GetFullPath(args.Length > 0 ? args[0] : "data"), Console.Out);
        var viewManager = new ChooserViewManager(Console.In, Console.Out);
        // The plug-in does its start-up in its constructor. If a setting is bad, it asks for
        // shutdown through PluginContext, which sets ShutdownRequested on the host before the
        // check below.
        var plugin = new ElavonPaymentPlugin();
        if (host.ShutdownRequested)
        {
            Console.WriteLine("The plug-in asked the host to shut it down: disposing it.");
            plugin.Dispose();
            return;
        }

        Console.WriteLine(Commands);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so a blank line gives an empty array, FirstOrDefault
            // gives null, and the null case ignores the line.
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.FirstOrDefault())
                {
                    case null:
                        break;
                    case "pay":
                        // The sum is parsed in the invariant culture, so it is written as "12.34"
                        // whatever the "culture" command set. Single throws unless exactly one
                        // payment system is registered, and a missing word throws; the catch below
                        // prints both failures.
                        host.PaymentSystems.Single().Pay(decimal.Parse(words[1], CultureInfo.InvariantCulture), new Order(int.Parse(words[2])),
                            null, Guid.NewGuid(), null, null, host, null, viewManager, null);
                        // Reached only when Pay returns; a refusal throws
                        // PaymentActionFailedException and is printed by the catch instead.
                        Console.WriteLine("Payment accepted");
                        break;
                    case "menu":
                        // Runs the callback of the one registered menu button with this view
                        // manager and no printer.
                        host.PluginsMenu.Values.Single()((viewManager, null));
                        break;
                    case "x":
                        host.ChequeTaskProcessors.ForEach(processor => processor.AfterXReport(null, null, viewManager));
                        break;
                    case "z":
                        host.ChequeTaskProcessors.ForEach(processor => processor.AfterZReport(null, null, null, viewManager));
                        break;
                    case "return":
                        // The tests expect every return to throw "Returns are not allowed", so
                        // this command normally ends in the catch.
                        host.PaymentSystems.Single().ReturnPayment(decimal.Parse(words[1], CultureInfo.InvariantCulture), null, Guid.Empty,
                            Guid.NewGuid(), null, null, null, viewManager, null);
                        break;
                    case "culture":
                        // An unknown culture name makes GetCultureInfo throw, which the catch
                        // reports. ChangeCulture only sets the host's own properties and notifies
                        // subscribers.
                        host.ChangeCulture(CultureInfo.GetCultureInfo(words[1]));
                        // Whatever the default thread culture now holds was set by the plug-in's
                        // subscriber, not by the host.
                        Console.WriteLine("Culture is now " + CultureInfo.DefaultThreadCurrentCulture);
                        break;
                    case "quit":
                        plugin.Dispose();
                        // Each registration was handed back as a disposable that removes it from
                        // the host's list or menu. After disposal the count shows what the plug-in
                        // failed to release.
                        Console.WriteLine($"Plug-in disposed: {host.PaymentSystems.Count + host.ChequeTaskProcessors.Count + host.PluginsMenu.Count} registrations left");
                        // Returning here skips the Dispose at the end of Main, so the plug-in is
                        // disposed once.
                        return;
                    default:
                        Console.WriteLine(Commands);
                        break;
                }
            }
            catch (Exception e)
            {
                // Catching every exception keeps the loop reading commands after a failed action.
                Console.WriteLine("Failed: " + e.Message);
            }
        }

        // Reached at end of input, so the plug-in is also disposed when the input closes without
        // "quit".
        plugin.Dispose();
    }
}
