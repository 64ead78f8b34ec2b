/*
 * An immutable record of one command's outcome for a device: command name, device serial, success
 * flag, message and raw response text, plus a shortcut for building failures.
 */
using System.Collections.Concurrent;
using System.Net.Http.Json;
using System.Net.WebSockets;
using System.Text.Json;
using Microsoft.Extensions.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using DALVENIA.BrimenoBridge.Models;

namespace DALVENIA.BrimenoBridge.Services;

public sealed record BrimenoFacialWebSocketCommandResult(
    string Command,
    string DeviceSerial,
    bool Success,
    string Message,
    string RawResponse)
{
    /// <summary>
    /// Success is fixed to false here; RawResponse stays null when no response text is passed.
    /// </summary>
    public static BrimenoFacialWebSocketCommandResult Fail(string command, string deviceSerial, string message, string? rawResponse = null) =>
        new(command, deviceSerial, false, message, rawResponse);
}
