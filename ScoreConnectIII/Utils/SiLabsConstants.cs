namespace Utils
{
    public static class SiLabsConstants
    {
        public enum Phy_options { Custom, Spare, ZigBee };
        /// <summary>
        /// Used together, 5 tries 125 ms apart span 625 ms.
        /// </summary>
        public const int MAX_ITERATIONS  = 5;
        public const int ITERATION_DELAY_IN_MS = 125;
        /// <summary>
        /// Commands end with "\n" only, while replies end with "\r\n".
        /// </summary>
        public const string END_OF_LINE = "\n";
        /// <summary>
        /// Reply ending: CRLF followed by the '&gt;' prompt.
        /// </summary>
        public const string CR_LN_CLI = "\r\n" + ">";
        public const string RECEIVER_INFORMATION_COMMAND = "Info" + SiLabsConstants.END_OF_LINE;
        /// <summary>
        /// The space before the newline is part of the sent text.
        /// </summary>
        public const string STOP_INBOUND_WIRELESS_DATA_COMMAND = "receive 0 " + SiLabsConstants.END_OF_LINE;
        public const string START_INBOUND_WIRELESS_DATA_COMMAND = "receive 1 " + SiLabsConstants.END_OF_LINE;
        public const string GET_CURRENT_CHANNEL_COMMAND = "get_channel" + SiLabsConstants.END_OF_LINE;
        /// <summary>
        /// The caller appends the value and END_OF_LINE, e.g. "save_channel 33\n".
        /// </summary>
        public const string SET_WIRELESS_CHANNEL_COMMAND = "save_channel "; //after the space needs js provide the channel and \n
        public const string SET_WIRELESS_PHY_COMMAND = "set_phy_config "; //after the space needs js provide the phy and \n
        public const string GET_CURRENT_PHY_COMMAND = "get_phy_config" + SiLabsConstants.END_OF_LINE;
        /// <summary>
        /// Each ANSWER_INCOMPLETE is only the start of a reply, and the receiver adds more text
        /// after it, so an exact comparison fails.
        /// </summary>
        public const string INFORMATION_COMMAND_ANSWER_INCOMPLETE = "SPZC wireless-Propetary receiver"; //add version and word System Reset after
        public const string STOP_INBOUND_WIRELESS_DATA_COMMAND_ANSWER_INCOMPLETE = "Received packets: OFF\r\n";
        public const string START_INBOUND_WIRELESS_DATA_COMMAND_ANSWER_INCOMPLETE = "Received packets: ON\r\n";
        public const string SET_WIRELESS_CHANNEL_COMMAND_ANSWER_INCOMPLETE = "Success\r\n"; //add Channel 33, Power: 0 and Success
        public const string SET_WIRELESS_PHY_COMMAND_ANSWER_INCOMPLETE = "Success, now on: "; //add Phy:proprietary_phy_2.4GHz 250kbs 

        public const string GET_CURRENT_CHANNEL_COMMAND_ANSWER_INCOMPLETE = "Channel: ";
        public const string GET_CURRENT_PHY_COMMAND_ANSWER_INCOMPLETE = "Phy: ";


    }
}
