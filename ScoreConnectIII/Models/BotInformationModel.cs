/*
 * A model class with no fields, properties or methods.
 */
namespace ScoreConnectIII.Models
{
    #region public class
    public class BotInformationModel
    {
    }
    #endregion
}
