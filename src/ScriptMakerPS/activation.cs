/*
 * Keeps a flag, a number starting at 30 and a status string in static fields, so every instance
 * reads and writes the same values; each setter returns 0.
 */
using System;
    class activation
    {

        private static Boolean k = false;
        private static int n = 30;
        private static string Status="";
    public Boolean Get()
    {
        return k;
    }
    public int Set(Boolean b)
    {
        k = b;
        return 0;
    }

    public int Get_n()
    {
        return n;
    }
    public int Set_n(int b)
    {
        n = b;
        return 0;
    }

    public string Get_Status()
    {
        return Status;
    }
    public int Set_Status(string argu)
    {
        Status = argu;
        return 0;
    }

}
