/*
 * Reads the typed commands, one a line, and prints what each one changed.
 */
using System;

var player = new Player();
Console.WriteLine(player.Output());
while (!player.quit)
{
    if (!Console.IsInputRedirected) Console.Write("> ");
    var line = Console.ReadLine();
    if (line == null) break;
    if (line.Trim() == string.Empty) continue;
    var output = player.Do(line);
    if (output != string.Empty) Console.WriteLine(output);
}
