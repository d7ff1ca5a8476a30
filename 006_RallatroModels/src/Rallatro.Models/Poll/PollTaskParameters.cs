/*
 * Poll task payloads: a task with its node ids and link type, a state change notice with times,
 * attempt count and details of the last attempt, and the session id of a started task.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Common;
using Rallatro.Models;
using Rallatro.Poll;
using PollTask = Rallatro.Models.PollTask;

namespace Rallatro.Interop;

public class GetPollTaskResponseParameters
{
    public PollTask? PollTask { get; set; }

    public int[]? Nodes { get; set; }
    public CommunicationLink LinkType { get; set; }
}

public class PollTaskStateChangedNotifyParams
{
    public int TaskId;

    public DateTime StartDateTime;

    public DateTime EndDateTime;

    public PollTaskState State;

    /// <summary>
    /// Stored as a byte, so the attempt count ranges from 0 to 255.
    /// </summary>
    public byte Attempt;

    public DateTime? LastAttemptTime;
    public DateTime? LastAttemptEndTime;
    public int? LastAttemptResultCode;
}

public class StartPollTaskResponseParameters
{
    public int PollSessionId { get; set; }
}
