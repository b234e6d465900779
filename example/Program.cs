// Plays the game from typed commands, one a line: click X Y, press NAME, wait S, show, quit.
using System;
using System.Globalization;

Play.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Blank or space-only lines give no words and are skipped.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // Invariant culture means a dot is always the decimal point; bad text throws FormatException
    // and a missing word IndexOutOfRangeException, both answered below with the usage line.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    try
    {
        switch (words[0])
        {
            case "click":
                Play.Click(Number(1), Number(2));
                break;
            case "press":
                if (!Play.Press(words[1]))
                {
                    Console.WriteLine("no active button named " + words[1]);
                }
                break;
            case "wait":
                Play.Wait(Number(1));
                break;
            case "show":
                Console.WriteLine(Play.Show());
                break;
            case "quit":
                // End of input ends the loop too.
                return;
            default:
                // An unknown command throws FormatException so that it gets the same usage line.
                throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("commands: click X Y, press NAME, wait S, show, quit");
    }
}
