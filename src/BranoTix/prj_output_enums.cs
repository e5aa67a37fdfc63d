/*
 * Declares a start-action enumeration with a fixed GUID and explicit int values for interop use.
 */
using System;
using System.Runtime.InteropServices;

namespace BranoTix
{
    [Guid("504876A3-4B7D-4932-B1D7-E91129D4AEBF")]
    public enum prjStartAction : int
    {
        prjStartActionProject = 0,
        prjStartActionProgram = 1,
        prjStartActionURL = 2,
        prjStartActionNone = 3
    }
}
