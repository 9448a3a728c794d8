// The start program, in place of the browser page that holds the Silverlight plug-in: runs Dragon.App on the
// plug-in's stand-in (stubs/Silverlight), with the player's input on standard input, one command a line.
Silverlight.Plugin.Start<Dragon.App>(System.Console.Out).Run(System.Console.In);
