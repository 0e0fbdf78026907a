/*
 * Wraps one NetworkCredential and returns it for any host and port.
 * NetworkCredential.GetCredential returns the same instance whatever URI it is given.
 */
using System;
using System.Net;
using UnityEngine;


public class MyCredentials : ICredentialsByHost
{
    public NetworkCredential NetworkCredential;
    public MyCredentials(string username, string password)
    {
        NetworkCredential = new NetworkCredential(username, password);
    }

    public NetworkCredential GetCredential(string host, int port, string authType)
    {
        return NetworkCredential.GetCredential(new Uri("http://" + host + ":" + port), authType);
    }
}
