/*
 * Outcome of a delete, as either success or failure.
 */
namespace DSCC.CW1._brivotix.Service
{
    public enum DeleteResultEnum
    {
        Success,
        Failure,
    }

    public class DeleteResult
    {
        public DeleteResultEnum Result { get; set; }
    }
}
