/*
 * Settings passed to FramePackage, which hands them to InsertSportTeamNames for every decoded
 * frame.
 */
namespace Zalvimex.Core.Decoders.Configuration
{
    public class Parms
    {
        public string SbVendorName { get; set; }
        public int AutoDetectCode { get; set; }
        public string VisitorTeamName { get; set; }
        public string HomeTeamName { get; set; }
    }
}
