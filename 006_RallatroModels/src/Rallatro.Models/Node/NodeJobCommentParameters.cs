/*
 * Returns node job comments together with public accounts, and accepts a new comment whose text
 * must be non-null and non-empty.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop;

public class GetNodeJobCommentsResponseParameters
{
    public NodeJobComment[]? Comments { get; set; }

    public PublicAccount[]? Accounts { get; set; }
}

public class InsNodeJobCommentRequestParameters
{
    [Required(AllowEmptyStrings = false)]
    public string? Text { get; set; }
}
