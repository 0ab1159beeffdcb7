/*
 * Bundles a PowerShell instance and a string so that both can travel together as one object
 * argument.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.IO.Pipes;
using System.Resources;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Management.Automation.Runspaces;
using System.Xml.XmlConfiguration;
using System.Windows;

namespace ScriptMakerPS
{
    public class Param2
    {
        public System.Management.Automation.PowerShell ps01;
        public String str01;
    }
}
