using System;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace ADVANCEDSMSALL
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            new MySingleInstanceApplication().Run(args);
        }
    }
}
