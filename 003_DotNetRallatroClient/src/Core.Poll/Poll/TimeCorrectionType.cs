/*
 * Names two kinds of time correction, Set (0) and Correct (1).
 */
namespace Rallatro.Poll;

public enum TimeCorrectionType
{
    Set,
    Correct
}
