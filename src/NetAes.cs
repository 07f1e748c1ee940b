/*
 * Builds one composite string from fixed parts and hands out pieces of it: getStr appends the base
 * text and then four ever-longer copies joined with "|" and getKEY's value. getVal1 and getVal2
 * collapse doubled separators and return the first and second segment.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class NetAes : MonoBehaviour
{
    public static StringBuilder getStr()
    {
        StringBuilder str = new StringBuilder();
        string val = "key_placeholderAAiv_placeholderAAextra_placeholder_oneAAextra_placeholder_two";
        str.Append(val);
        string s = getKEY();
        str.Append(val = val + "|" + s);
        str.Append(val = val + "|" + s);
        str.Append(val = val + "|" + s);
        str.Append(val = val + "|" + s);
        return str;
    }
    private static string getKEY()
    {
        return "secret_placeholder";
    }

    public static string getVal1()
    {
        // The whole string is rebuilt on every call before it is split.
        return getStr().ToString().Replace("AA", "A").Split('A')[0];
       
    }

    public static string getVal2()
    {
        return getStr().ToString().Replace("AA", "A").Split('A')[1];
    }
}
