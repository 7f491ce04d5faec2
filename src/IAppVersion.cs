/*
 * Exposes a single read-only version string that implementers supply.
 */
using System;

namespace WelriRa
{
    public interface IAppVersion
    {
        string Version { get; }
    }
}
