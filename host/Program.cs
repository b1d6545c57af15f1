using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Boot();
        Host.Wait(10f);
        return 0;
    }
}
