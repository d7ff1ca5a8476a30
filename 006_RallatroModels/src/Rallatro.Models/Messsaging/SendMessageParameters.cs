/*
 * Message to send to a set of account ids; validation rejects a null or empty account list or
 * message.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Messaging;

namespace Rallatro.Interop;

public class SendMessageParameters
{
    [Required]
    [MinLength(1)]
    public int[]? Accounts { get; set; }

    public MessageType MessageType { get; set; }

    [Required]
    [MinLength(1)]
    public string? Message { get; set; }
}
