using System.Collections.Generic;

public class FairplayInfo
{
    /// <summary>
    /// Terminates each complete command. The ID, HP, DT and CM prefixes below have no terminator
    /// because the list builders append a value and then this CR.
    /// </summary>
    public static readonly string CR = "\u000D";
    /// <summary>
    /// Unlike the other complete commands here, this one has no trailing CR.
    /// </summary>
    public static readonly string QUERY_RADIO_COMMAND = "+++";
    public static readonly string QUERY_FIRMWARE_VERSION_COMMAND = "ATVR" + CR;
    /// <summary>
    /// The four prefixes from here on are incomplete commands. Callers append a hex-formatted value
    /// and CR to each.
    /// </summary>
    public static readonly string AT_NETWORK_ID_COMMAND = "ATID";
    public static readonly string AT_PREAMBLE_ID_COMMAND = "ATHP";
    public static readonly string AT_DESTINATION_ADDRESS_COMMAND = "ATDT";
    public static readonly string AT_CHANEL_MASK_COMMAND = "ATCM";
    public static readonly string AT_WRITE_CHANGES_COMMAND = "ATWR" + CR;
    public static readonly string AT_EXIT_COMMAND_MODE = "ATCN" + CR;
    /// <summary>
    /// GetChannelMaskFromGroup returns this mask for group 0 and also for every group other than 1.
    /// </summary>
    public static readonly string CHANNEL_MASK_FOR_GROUP_0 = "FFFFFFFFFFF7FFFF";
    public static readonly string CHANNEL_MASK_FOR_GROUP_1 = "FFFFFF8000000000";

    public static readonly int DELAY_BETWEEN_COMMANDS_IN_MS = 100;
    /// <summary>
    /// ValidRadioFirmwareVersion compares against this bound inclusively.
    /// </summary>
    public static readonly int MIN_VERSION = 8074;
    /// <summary>
    /// Formatted with "X3" in GetCommandsListWithCMCommand, 3669 becomes "E55", so the command sent
    /// is "ATIDE55" followed by CR.
    /// </summary>
    public static readonly int OES_NETWORK_ID = 3669;

    /// <summary>
    /// Looked up by list position, not by the group field. The constructor adds entries 0 to 99 in
    /// order, so GroupInfo[i].group equals i. Inserting or removing entries would shift every later
    /// lookup.
    /// </summary>
    public List<HPDT> GroupInfo = new List<HPDT>();

    /// <summary>
    /// Fills GroupInfo with 100 fixed entries. The int literals convert implicitly to byte because
    /// each is a constant that fits: hp stays within 0 to 6 and dt never exceeds 144.
    /// </summary>
    public FairplayInfo()
    {
        GroupInfo.Add(new HPDT(0, 0, 0));
        GroupInfo.Add(new HPDT(1, 0, 16));
        GroupInfo.Add(new HPDT(2, 1, 16));
        GroupInfo.Add(new HPDT(3, 2, 16));
        GroupInfo.Add(new HPDT(4, 3, 16));
        GroupInfo.Add(new HPDT(5, 4, 32));
        GroupInfo.Add(new HPDT(6, 5, 32));
        GroupInfo.Add(new HPDT(7, 6, 32));
        GroupInfo.Add(new HPDT(8, 0, 32));
        GroupInfo.Add(new HPDT(9, 1, 48));
        GroupInfo.Add(new HPDT(10, 2, 48));
        GroupInfo.Add(new HPDT(11, 3, 48));
        GroupInfo.Add(new HPDT(12, 4, 48));
        GroupInfo.Add(new HPDT(13, 5, 64));
        GroupInfo.Add(new HPDT(14, 6, 64));
        GroupInfo.Add(new HPDT(15, 0, 64));
        GroupInfo.Add(new HPDT(16, 1, 64));
        GroupInfo.Add(new HPDT(17, 2, 80));
        GroupInfo.Add(new HPDT(18, 3, 80));
        GroupInfo.Add(new HPDT(19, 4, 80));
        GroupInfo.Add(new HPDT(20, 5, 80));
        GroupInfo.Add(new HPDT(21, 6, 96));
        GroupInfo.Add(new HPDT(22, 0, 96));
        GroupInfo.Add(new HPDT(23, 1, 96));
        GroupInfo.Add(new HPDT(24, 2, 96));
        GroupInfo.Add(new HPDT(25, 3, 112));
        GroupInfo.Add(new HPDT(26, 4, 112));
        GroupInfo.Add(new HPDT(27, 5, 112));
        GroupInfo.Add(new HPDT(28, 6, 112));
        GroupInfo.Add(new HPDT(29, 0, 128));
        GroupInfo.Add(new HPDT(30, 1, 128));
        GroupInfo.Add(new HPDT(31, 2, 128));
        GroupInfo.Add(new HPDT(32, 3, 128));
        GroupInfo.Add(new HPDT(33, 4, 128));
        GroupInfo.Add(new HPDT(34, 5, 128));
        GroupInfo.Add(new HPDT(35, 6, 128));
        GroupInfo.Add(new HPDT(36, 0, 144));
        GroupInfo.Add(new HPDT(37, 1, 144));
        GroupInfo.Add(new HPDT(38, 2, 144));
        GroupInfo.Add(new HPDT(39, 3, 144));
        GroupInfo.Add(new HPDT(40, 4, 144));
        GroupInfo.Add(new HPDT(41, 5, 144));
        GroupInfo.Add(new HPDT(42, 6, 144));
        GroupInfo.Add(new HPDT(43, 0, 5));
        GroupInfo.Add(new HPDT(44, 1, 5));
        GroupInfo.Add(new HPDT(45, 2, 5));
        GroupInfo.Add(new HPDT(46, 3, 5));
        GroupInfo.Add(new HPDT(47, 4, 5));
        GroupInfo.Add(new HPDT(48, 5, 5));
        GroupInfo.Add(new HPDT(49, 6, 21));
        GroupInfo.Add(new HPDT(50, 0, 21));
        GroupInfo.Add(new HPDT(51, 1, 21));
        GroupInfo.Add(new HPDT(52, 2, 21));
        GroupInfo.Add(new HPDT(53, 3, 21));
        GroupInfo.Add(new HPDT(54, 4, 21));
        GroupInfo.Add(new HPDT(55, 5, 37));
        GroupInfo.Add(new HPDT(56, 6, 37));
        GroupInfo.Add(new HPDT(57, 0, 37));
        GroupInfo.Add(new HPDT(58, 1, 37));
        GroupInfo.Add(new HPDT(59, 2, 37));
        GroupInfo.Add(new HPDT(60, 3, 37));
        GroupInfo.Add(new HPDT(61, 4, 53));
        GroupInfo.Add(new HPDT(62, 5, 53));
        GroupInfo.Add(new HPDT(63, 6, 53));
        GroupInfo.Add(new HPDT(64, 0, 53));
        GroupInfo.Add(new HPDT(65, 1, 53));
        GroupInfo.Add(new HPDT(66, 2, 53));
        GroupInfo.Add(new HPDT(67, 3, 69));
        GroupInfo.Add(new HPDT(68, 4, 69));
        GroupInfo.Add(new HPDT(69, 5, 69));
        GroupInfo.Add(new HPDT(70, 6, 69));
        GroupInfo.Add(new HPDT(71, 0, 69));
        GroupInfo.Add(new HPDT(72, 1, 69));
        GroupInfo.Add(new HPDT(73, 6, 5));
        GroupInfo.Add(new HPDT(74, 5, 21));
        GroupInfo.Add(new HPDT(75, 4, 37));
        GroupInfo.Add(new HPDT(76, 3, 53));
        GroupInfo.Add(new HPDT(77, 2, 69));
        GroupInfo.Add(new HPDT(78, 0, 85));
        GroupInfo.Add(new HPDT(79, 1, 85));
        GroupInfo.Add(new HPDT(80, 2, 85));
        GroupInfo.Add(new HPDT(81, 3, 85));
        GroupInfo.Add(new HPDT(82, 4, 85));
        GroupInfo.Add(new HPDT(83, 5, 85));
        GroupInfo.Add(new HPDT(84, 6, 85));
        GroupInfo.Add(new HPDT(85, 0, 101));
        GroupInfo.Add(new HPDT(86, 1, 101));
        GroupInfo.Add(new HPDT(87, 2, 101));
        GroupInfo.Add(new HPDT(88, 3, 101));
        GroupInfo.Add(new HPDT(89, 4, 101));
        GroupInfo.Add(new HPDT(90, 5, 101));
        GroupInfo.Add(new HPDT(91, 6, 101));
        GroupInfo.Add(new HPDT(92, 0, 117));
        GroupInfo.Add(new HPDT(93, 1, 117));
        GroupInfo.Add(new HPDT(94, 2, 117));
        GroupInfo.Add(new HPDT(95, 3, 117));
        GroupInfo.Add(new HPDT(96, 4, 117));
        GroupInfo.Add(new HPDT(97, 5, 117));
        GroupInfo.Add(new HPDT(98, 6, 117));
        GroupInfo.Add(new HPDT(99, 0, 133));
    }

    /// <summary>
    /// The check is inclusive: 8074 passes and 8073 fails.
    /// </summary>
    public bool ValidRadioFirmwareVersion(int version)
    {
        return version >= MIN_VERSION;
    }

    /// <summary>
    /// Any group other than 1 falls through to the group-0 mask, including negative numbers and
    /// numbers above 1.
    /// </summary>
    public string GetChannelMaskFromGroup(int group)
    {
        switch (group)
        {
            case 0:
                return CHANNEL_MASK_FOR_GROUP_0;
            case 1:
                return CHANNEL_MASK_FOR_GROUP_1;
            default:
                return CHANNEL_MASK_FOR_GROUP_0;
        }
    }

    /// <summary>
    /// Builds the ordered command sequence from the GroupInfo entry at position group. A group
    /// outside 0 to 99 makes the List indexer throw ArgumentOutOfRangeException. For example, group
    /// 5 holds hp 4 and dt 32, which the "X2" format turns into "ATHP04" and "ATDT20", each
    /// followed by CR. The write and exit commands come after them, with write before exit.
    /// </summary>
    public List<string> GetCommandsListWithDTCommand(int group)
    {
        return new List<string> {
            { AT_PREAMBLE_ID_COMMAND + GroupInfo[group].hp.ToString("X2") + CR },
            { AT_DESTINATION_ADDRESS_COMMAND + GroupInfo[group].dt.ToString("X2") + CR },
            { AT_WRITE_CHANGES_COMMAND },
            { AT_EXIT_COMMAND_MODE },
        };
    }

    /// <summary>
    /// Sets the network ID, the preamble and the channel mask, then writes and exits, in that
    /// order. The group is not bounds-checked here because it only selects a mask. The channel is
    /// formatted with "X2", so 10 gives "ATHP0A". Because "X2" sets only a minimum width, values
    /// above 255 produce more than two digits.
    /// </summary>
    public List<string> GetCommandsListWithCMCommand(int group, int channel)
    {
        return new List<string> {
            { AT_NETWORK_ID_COMMAND + OES_NETWORK_ID.ToString("X3") + CR },
            { AT_PREAMBLE_ID_COMMAND + channel.ToString("X2") + CR },
            { AT_CHANEL_MASK_COMMAND + GetChannelMaskFromGroup(group) + CR },
            { AT_WRITE_CHANGES_COMMAND },
            { AT_EXIT_COMMAND_MODE },
        };
    }
    
    /// <summary>
    /// Holds one GroupInfo row. GetCommandsListWithDTCommand reads hp and dt as the values for the
    /// preamble and destination commands.
    /// </summary>
    public class HPDT
    {
        /// <summary>
        /// All three fields are public and mutable, so changing an entry in GroupInfo changes the
        /// commands built from it afterwards.
        /// </summary>
        public byte group;
        public byte hp;
        public byte dt;

        public HPDT(byte Group, byte HP, byte DT)
        {
            group = Group;
            hp = HP;
            dt = DT;
        }
    }
}
