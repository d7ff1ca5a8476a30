/*
 * Returns messaging setup: accounts, account groups, SMS length and count limits stored as bytes,
 * and the latest messages.
 */
using Rallatro.Models;

namespace Rallatro.Interop;

public class GetMessagingParametersResponse
{
    public AccountInfo[]? Accounts { get; set; }

    public AccountGroup[]? AccountGroups { get; set; }

    public byte MaxSmsLength { get; set; }

    public byte MaxSmsCount { get; set; }

    public MessageEntry[]? LastMessages { get; set; }
}
