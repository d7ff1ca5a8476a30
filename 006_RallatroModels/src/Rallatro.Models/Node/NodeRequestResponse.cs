using System.ComponentModel.DataAnnotations;
using Rallatro.Core.Extensions;

namespace Rallatro.Interop;

public class SaveNodeResponseParameters : BaseSaveResponseParameters
{
    public int Number { get; set; }
}
