/*
 * Exposes a message string and a server flag through getters; the class never assigns either one.
 */
using System;
using System.Security.Cryptography;

class DigitalSignature
{
    string message;
    Boolean boolServer;
    public DigitalSignature()
    {
    }

    public string Get_message()
    {
        return message;

    }
    public Boolean Get_boolServer()
    {
        return boolServer;

    }

}
