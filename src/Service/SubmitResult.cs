/*
 * Outcome of a submit, as either success or failure.
 */
namespace DSCC.CW1._brivotix.Service
{
    public enum SubmitResultEnum
    {
        Success,
        Failure,
    }

    public class SubmitResult
    {
        public SubmitResultEnum Result { get; set; }
    }
}
