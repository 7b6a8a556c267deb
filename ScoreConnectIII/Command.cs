/// <summary>
/// Runs a line-based text menu that lets a connected operator view and edit the shared
/// ConfigData.settings, reload or save them, start a device scan, or cancel the service token. Poll
/// resets the menu to its top and returns a banner. Process takes each later input line, splits it
/// on '=' into a command word and a value, and passes it to ProcessParm. It then appends the Prompt
/// text for the level that input left behind. ProcessParm moves between levels held in the static
/// _cmdlevel and _slot fields, edits settings and calls ParmList to echo current values; being
/// static, one menu position serves the whole process.
/// </summary>
public static class Command
{
    /// <summary>
    /// Menu level: 0 main menu, 1 settings list, 2 NIC list, 3 device list, 4 waiting for a slot
    /// number, 5 editing the parms of slot _slot. ProcessParm picks its transitions from this
    /// value, and ParmList and Prompt pick their output from it.
    /// </summary>
    private static int _cmdlevel = 0;
    /// <summary>
    /// Slot index chosen at level 4 and used to index ConfigData.settings.parms at level 5. It is
    /// separate from ConfigData.settings.slot, which is item 03 of the settings list.
    /// </summary>
    private static int _slot = 0;
    /// <summary>
    /// Thread started by the DS command; Process waits for it to end before handling the next
    /// input.
    /// </summary>
    private static System.Threading.Thread _subtask;

    public static string Poll()
    {
        // Clearing both fields starts a session at the top. The operator's first Enter reaches
        // ProcessParm at level 0 as an empty word and falls to the default case, so Prompt prints
        // the main menu.
        _cmdlevel = 0;
        _slot = 0;
        // The banner joins instance_uid and version with '|' separators.
        return "SC " + ConfigData.settings.instance_uid + "|" + ConfigData.settings.version + "|ScoreConnectIII|\r\nPress Enter";
    }

    /// <summary>
    /// Builds the value listing for the current level. Each item number matches a case label that
    /// ProcessParm accepts at that level, so an operator types "number=value". Levels 0 and 4 have
    /// no listing and return only the trailing blank line.
    /// </summary>
    private static string ParmList()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        try
        {
            // Any exception, such as an index outside parms, is swallowed by the empty catch, and
            // the lines appended before it are still returned.
            switch (_cmdlevel)
            {
                case 1:
                    sb.Append("\r\n01 HARDWARE: " + ConfigData.settings.hardware);
                    sb.Append("\r\n02 MAX SLOTS: " + ConfigData.settings.slots.ToString());
                    sb.Append("\r\n03 SLOT: " + ConfigData.settings.slot.ToString());
                    // Item 04 is not listed. Items 05 and 16 both show auto_update, and
                    // ProcessParm accepts either number to set it.
                    sb.Append("\r\n05 AUTO UPDATE: " + Util.BoolToIntString(ConfigData.settings.auto_update));
                    sb.Append("\r\n06 AUTO PIC UPDATE: " + Util.BoolToIntString(ConfigData.settings.auto_PICupdate));
                    sb.Append("\r\n07 AUTO 240 UPDATE: " + Util.BoolToIntString(ConfigData.settings.auto_240update));
                    sb.Append("\r\n08 LOCAL IP ADDRESS: " + ConfigData.settings.local_ip_address);
                    sb.Append("\r\n09 HAS NETWORK: " + ConfigData.settings.hasnetwork.ToString());
                    sb.Append("\r\n10 HAS CLOUD: " + Util.BoolToIntString(ConfigData.settings.hascloud));
                    sb.Append("\r\n11 SITE: " + ConfigData.settings.site);
                    sb.Append("\r\n12 LAST UPDATE CHECK " + ConfigData.settings.lastupdatecheck);
                    sb.Append("\r\n13 AUTO UPDATE DAY: " + ConfigData.settings.auto_update_day.ToString());
                    sb.Append("\r\n14 AUTO UPDATE WINDOW START: " + ConfigData.settings.update_window_start);
                    sb.Append("\r\n15 AUTO UPDATE WINDOW END: " + ConfigData.settings.update_window_end);
                    sb.Append("\r\n16 AUTO UPDATE: " + Util.BoolToIntString(ConfigData.settings.auto_update));
                    sb.Append("\r\n17 AUTO UPDATE CHECK INTERVAL: " + ConfigData.settings.auto_update_check_interval.ToString());
                    sb.Append("\r\n18 UPDATING: " + Util.BoolToIntString(ConfigData.settings.auto_240update));
                    // FORCE UPDATE always shows 0, and ProcessParm has no case for 19, so entering
                    // it returns to the main menu.
                    sb.Append("\r\n19 FORCE UPDATE: 0");
                    break;
                case 2:
                    sb.Append("\r\nNICS:");
                    // Prints one line per NIC address in list order; an empty list prints only the
                    // heading.
                    for (int i = 0; i < ConfigData.settings.nics.Count; i++)
                    {
                        sb.Append("\r\n " + ConfigData.settings.nics[i].address);
                    }
                    break;
                case 3:
                    sb.Append("\r\nDEVICES:");
                    for (int j = 0; j < ConfigData.settings.devices.Count; j++)
                    {
                        sb.Append("\r\n " + ConfigData.settings.devices[j].Description);
                    }
                    break;
                case 5:
                    // Every line of this listing reads parms[_slot], the slot checked against
                    // settings.slots at level 4. Booleans print as the integer Util.BoolToInt
                    // returns.
                    sb.Append("\r\n 01 ENABLED: " + Util.BoolToInt(ConfigData.settings.parms[_slot].enabled).ToString());
                    sb.Append("\r\n 02 COMMIT_NEEDED: " + Util.BoolToInt(ConfigData.settings.parms[_slot].commit_needed).ToString());
                    sb.Append("\r\n 03 INIT_NEEDED: " + Util.BoolToInt(ConfigData.settings.parms[_slot].init_needed).ToString());
                    sb.Append("\r\n 04 DELETE_PENDING: " + Util.BoolToInt(ConfigData.settings.parms[_slot].delete_pending).ToString());
                    sb.Append("\r\n 05 INIT_STARTED: " + Util.BoolToInt(ConfigData.settings.parms[_slot].init_started).ToString());
                    sb.Append("\r\n 06 SERIAL: " + ConfigData.settings.parms[_slot].serial);
                    sb.Append("\r\n 07 LOCK_CONFIG: " + ConfigData.settings.parms[_slot].lock_config.ToString());
                    sb.Append("\r\n 08 BOTNUMBER: " + ConfigData.settings.parms[_slot].botnumber.ToString());
                    sb.Append("\r\n 09 LICENSE_EXP: " + ConfigData.settings.parms[_slot].licenseexp);
                    sb.Append("\r\n 10 SBVENDOR_NAME: " + ConfigData.settings.parms[_slot].sbvendorname);
                    sb.Append("\r\n 11 SBVENDOR: " + ConfigData.settings.parms[_slot].sbvendor.ToString());
                    sb.Append("\r\n 12 SBCODE: " + ConfigData.settings.parms[_slot].sbcode.ToString());
                    sb.Append("\r\n 13 AUTO_DETECT_CODE: " + ConfigData.settings.parms[_slot].auto_detect_code.ToString());
                    sb.Append("\r\n 14 PORT: " + ConfigData.settings.parms[_slot].port.ToString());
                    sb.Append("\r\n 15 SPEED: " + ConfigData.settings.parms[_slot].speed.ToString());
                    sb.Append("\r\n 16 DEVICE_TYPE: " + ConfigData.settings.parms[_slot].device_type);
                    sb.Append("\r\n 17 INTERFACE_TYPE: " + ConfigData.settings.parms[_slot].interface_type.ToString());
                    sb.Append("\r\n 18 PIC_DECODE: " + ConfigData.settings.parms[_slot].PIC_DECODE);
                    sb.Append("\r\n 19 PIC_TEST: " + ConfigData.settings.parms[_slot].PIC_TEST);
                    sb.Append("\r\n 20 SOURCE_SEL: " + ConfigData.settings.parms[_slot].SOURCE_SEL);
                    sb.Append("\r\n 21 POLARITY: " + ConfigData.settings.parms[_slot].POLARITY);
                    sb.Append("\r\n 22 INTERFACE: " + ConfigData.settings.parms[_slot].INTERFACE);
                    sb.Append("\r\n 23 FRAME_ON_TIME: " + ConfigData.settings.parms[_slot].frame_on_time.ToString());
                    sb.Append("\r\n 24 FRAME_TIME: " + ConfigData.settings.parms[_slot].frame_time.ToString());
                    sb.Append("\r\n 25 SEND_CLOUD_SBDATA: " + ConfigData.settings.parms[_slot].sendcloudsbdata.ToString());
                    sb.Append("\r\n 26 EMULATE: " + ConfigData.settings.parms[_slot].emulate.ToString());
                    // "F1" prints the version with exactly one decimal place, so a value of 2
                    // shows as 2.0, using the current culture's decimal separator.
                    sb.Append("\r\n 27 PIC_VERSION: " + ConfigData.settings.parms[_slot].pic_version.ToString("F1"));
                    sb.Append("\r\n 28 PIC_FILENAME: " + ConfigData.settings.parms[_slot].pic_filename);
                    sb.Append("\r\n 29 TWOFORTY_VERSION: " + ConfigData.settings.parms[_slot].twoforty_version.ToString("F1"));
                    sb.Append("\r\n 30 TWOFORTY_FILE: " + ConfigData.settings.parms[_slot].twoforty_file);
                    sb.Append("\r\n 31 SCORELINK_DESC: " + ConfigData.settings.parms[_slot].scorelink_desc);
                    sb.Append("\r\n 32 SCORELINK_ADDR: " + ConfigData.settings.parms[_slot].scorelink_address);
                    sb.Append("\r\n 33 SCORELINK_MAC: " + ConfigData.settings.parms[_slot].scorelink_mac);
                    sb.Append("\r\n 34 SCORELINK_TYP: " + ConfigData.settings.parms[_slot].scorelink_typ);
                    sb.Append("\r\n 35 SCORELINK_NIC: " + ConfigData.settings.parms[_slot].scorelink_nic);
                    sb.Append("\r\n 36 SCORELINK_NICTYP: " + ConfigData.settings.parms[_slot].scorelink_nictyp);
                    sb.Append("\r\n 37 MODEM_SYSID: " + ConfigData.settings.parms[_slot].modem_sysid.ToString());
                    sb.Append("\r\n 38 MODEM_GROUP_CHAN: " + ConfigData.settings.parms[_slot].modem_group_chan.ToString());
                    sb.Append("\r\n 39 MODEM_GROUP: " + ConfigData.settings.parms[_slot].modem_group.ToString());
                    sb.Append("\r\n 40 MODEM_CHAN: " + ConfigData.settings.parms[_slot].modem_chan.ToString());
                    sb.Append("\r\n 41 MODEM_ANT_SELECT: " + ConfigData.settings.parms[_slot].modem_ant_select.ToString());
                    sb.Append("\r\n 42 VISITOR_TEAMNAME: " + ConfigData.settings.parms[_slot].visitor_teamname);
                    sb.Append("\r\n 43 HOME_TEAMNAME: " + ConfigData.settings.parms[_slot].home_teamname);
                    // FLIP always shows 0, because entering 44=1 in ProcessParm swaps the two team
                    // names above instead of storing a flag.
                    sb.Append("\r\n 44 FLIP: 0");
                    sb.Append("\r\n 45 LINK_CHANNEL: " + ConfigData.settings.parms[_slot].link_channel.ToString());
                    // The blank line appended after the switch follows this one, so the slot
                    // listing ends with two.
                    sb.Append("\r\n\n");
                    break;
            }
        }
        catch
        {
        }
        // Appended outside the try, so every listing ends with a blank line, including an empty
        // one or one cut short by an exception.
        sb.Append("\r\n\n");
        return sb.ToString();
    }

    /// <summary>
    /// Returns the text that asks for the next input at the current level. Process calls it after
    /// ProcessParm, so it reflects the level ProcessParm just moved to. A level without a case
    /// yields an empty string.
    /// </summary>
    private static string Prompt()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        switch (_cmdlevel)
        {
            // Only level 0 prints the full menu. Its commands are the ones ProcessParm matches at
            // level 0, plus D, which Process handles before ProcessParm is called.
            case 0:
                sb.Append("\r\nScoreConnectIII Ver ");
                sb.Append(ConfigData.settings.version);
                sb.Append("\r\n");
                sb.Append("\r\n1 - SETTINGS");
                sb.Append("\r\n2 - NICS");
                sb.Append("\r\n3 - DEVICES");
                sb.Append("\r\n4 - PARMS");
                sb.Append("\r\n");
                sb.Append("\r\nR - READ CONFIG");
                sb.Append("\r\nS - SAVE CONFIG");
                sb.Append("\r\n");
                sb.Append("\r\nDS - DEVICE SCAN");
                sb.Append("\r\nRS - RESTART SERVICE");
                sb.Append("\r\n");
                sb.Append("\r\nD - DISCONNECT");
                sb.Append("\r\n");
                sb.Append("\r\nCOMMAND: ");
                break;
            case 1:
                sb.Append("\r\nCOMMAND: ");
                break;
            // The NIC and device lists are read-only. ProcessParm sends any next input, even an
            // empty line, back to level 0.
            case 2:
            case 3:
                sb.Append("\r\n<Press Enter>");
                break;
            case 5:
                sb.Append("\r\nCOMMAND: ");
                break;
            // Reached after choosing 4 from the main menu; an empty reply here returns to level 0.
            case 4:
                sb.Append("\r\nSLOT: ");
                break;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Applies one command at the current level and returns the text to show before the prompt,
    /// usually a fresh ParmList after a change. cmd[0] holds the item number or command, and cmd[1]
    /// holds the new value. Unknown items at levels 0, 1 and 5 reset to level 0 with an empty
    /// reply, so typos and read-only item numbers lead back to the main menu.
    /// </summary>
    private static string ProcessParm(string[] cmd)
    {
        string retval = "";
        // Upper-casing makes commands case-insensitive, so "ds" and "r" work. Values in cmd[1]
        // keep their case unless a case upper-cases them.
        string c = cmd[0].ToUpper();
        // String.Split always returns at least one element, so this test holds for any input
        // passed on by Process, even an empty line.
        if (cmd.Length >= 1)
        {
            try
            {
                // A command that needs a value but was typed without '=' makes cmd[1] throw
                // IndexOutOfRangeException. The catch below then reprints the current listing with
                // nothing changed; for example, "6" at level 5 just reprints the slot parms.
                switch (_cmdlevel)
                {
                    case 0:
                        switch (c)
                        {
                            case "1":
                                _cmdlevel = 1;
                                retval = ParmList();
                                break;
                            case "2":
                                _cmdlevel = 2;
                                retval = ParmList();
                                break;
                            case "3":
                                _cmdlevel = 3;
                                retval = ParmList();
                                break;
                            // Returns no listing here; Prompt at level 4 asks for the slot number.
                            case "4":
                                _cmdlevel = 4;
                                break;
                            // R and S return an empty reply, so Prompt shows the main menu again
                            // after the read or save.
                            case "R":
                                ConfigData.ReadSettings();
                                break;
                            case "S":
                                ConfigData.WriteSettings();
                                break;
                            // The scan runs on a background thread, which does not keep the
                            // process alive at exit. The "*WAIT*" reply is a marker that Process
                            // swaps for a Press Enter line, and the next call to Process blocks
                            // until this thread ends.
                            case "DS":
                                _subtask = new System.Threading.Thread(new System.Threading.ThreadStart(BOTDiscovery.DiscoverDevices));
                                _subtask.IsBackground = true;
                                _subtask.Start();
                                retval = "*WAIT*";
                                break;
                            // Cancels the shared ConfigData.CancelToken, then blocks this call for
                            // ten seconds before the reply is returned.
                            case "RS":
                                ConfigData.CancelToken.Cancel();
                                retval = "\r\nRESTARTING SERVICE";
                                System.Threading.Thread.Sleep(10000);
                                break;
                            default:
                                _cmdlevel = 0;
                                break;
                        }
                        break;
                    case 1:
                        switch (c)
                        {
                            // Item numbers must be typed without the leading zero shown in the
                            // listing: "5=1" matches, but "05=1" falls to default. The slot
                            // changes only when the value is below settings.slots, and the list is
                            // reprinted either way, so an out-of-range value leaves the old slot
                            // showing.
                            case "3":
                                if (Util.ival(cmd[1]) < ConfigData.settings.slots)
                                {
                                    ConfigData.settings.slot = Util.ival(cmd[1]);
                                }
                                retval = ParmList();
                                break;
                            case "5":
                                ConfigData.settings.auto_update = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "6":
                                ConfigData.settings.auto_PICupdate = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "7":
                                ConfigData.settings.auto_240update = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            // The site and the update window times are stored as typed text, with
                            // no parsing.
                            case "11":
                                ConfigData.settings.site = cmd[1];
                                retval = ParmList();
                                break;
                            case "13":
                                ConfigData.settings.auto_update_day = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            case "14":
                                ConfigData.settings.update_window_start = cmd[1];
                                retval = ParmList();
                                break;
                            case "15":
                                ConfigData.settings.update_window_end = cmd[1];
                                retval = ParmList();
                                break;
                            case "16":
                                ConfigData.settings.auto_update = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "17":
                                ConfigData.settings.auto_update_check_interval = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            // Items without a case here (01, 02, 08 to 10, 12, 18 and 19) are
                            // read-only; entering them returns to the main menu.
                            default:
                                _cmdlevel = 0;
                                break;
                        }
                        break;
                    // Any input leaves the read-only NIC and device lists, and the input itself is
                    // ignored.
                    case 2:
                    case 3:
                        _cmdlevel = 0;
                        break;
                    // Empty input returns to the main menu; any other text is read as a slot
                    // number.
                    case 4:
                        if (c != "")
                        {
                            // _slot is written before the range check. A value at or above
                            // settings.slots stays in _slot while the level stays 4 with an empty
                            // reply, so Prompt asks for the slot again and the next entry
                            // overwrites it. For example, with 4 slots, entering 2 opens slot 2's
                            // parms, and entering 4 asks again.
                            _slot = Util.ival(c);
                            if (_slot < ConfigData.settings.slots)
                            {
                                _cmdlevel = 5;
                                retval = ParmList();
                            }
                        }
                        else
                        {
                            _cmdlevel = 0;
                        }
                        break;
                    // Each case writes one field of parms[_slot] and reprints that slot's listing.
                    // Items with no case here (13, 27 to 33, 35 and 36) fall to default and return
                    // to the main menu.
                    case 5:
                        switch (c)
                        {
                            case "1":
                                ConfigData.settings.parms[_slot].enabled = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "2":
                                ConfigData.settings.parms[_slot].commit_needed = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "3":
                                ConfigData.settings.parms[_slot].init_needed = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "4":
                                ConfigData.settings.parms[_slot].delete_pending = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "5":
                                ConfigData.settings.parms[_slot].init_started = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "6":
                                ConfigData.settings.parms[_slot].serial = cmd[1];
                                retval = ParmList();
                                break;
                            case "7":
                                // Fields set through Util.bval and Util.ival are numeric, while
                                // text fields such as serial and port take cmd[1] as typed.
                                ConfigData.settings.parms[_slot].lock_config = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "8":
                                ConfigData.settings.parms[_slot].botnumber = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            case "9":
                                ConfigData.settings.parms[_slot].licenseexp = cmd[1];
                                retval = ParmList();
                                break;
                            case "10":
                                ConfigData.settings.parms[_slot].sbvendorname = cmd[1];
                                retval = ParmList();
                                break;
                            case "11":
                                ConfigData.settings.parms[_slot].sbvendor = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            case "12":
                                ConfigData.settings.parms[_slot].sbcode = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            case "14":
                                ConfigData.settings.parms[_slot].port = cmd[1];
                                retval = ParmList();
                                break;
                            case "15":
                                ConfigData.settings.parms[_slot].speed = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            case "16":
                                ConfigData.settings.parms[_slot].device_type = cmd[1];
                                retval = ParmList();
                                break;
                            case "17":
                                ConfigData.settings.parms[_slot].interface_type = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "18":
                                // Items 18 to 22 are upper-cased before storing, so "abc" is
                                // stored as "ABC"; other text fields keep their case.
                                ConfigData.settings.parms[_slot].PIC_DECODE = cmd[1].ToUpper();
                                retval = ParmList();
                                break;
                            case "19":
                                ConfigData.settings.parms[_slot].PIC_TEST = cmd[1].ToUpper();
                                retval = ParmList();
                                break;
                            case "20":
                                ConfigData.settings.parms[_slot].SOURCE_SEL = cmd[1].ToUpper();
                                retval = ParmList();
                                break;
                            case "21":
                                ConfigData.settings.parms[_slot].POLARITY = cmd[1].ToUpper();
                                retval = ParmList();
                                break;
                            case "22":
                                ConfigData.settings.parms[_slot].INTERFACE = cmd[1].ToUpper();
                                retval = ParmList();
                                break;
                            case "23":
                                ConfigData.settings.parms[_slot].frame_on_time = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "24":
                                ConfigData.settings.parms[_slot].frame_time = Util.ival(cmd[1]);
                                retval = ParmList();
                                break;
                            case "25":
                                ConfigData.settings.parms[_slot].sendcloudsbdata = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "26":
                                ConfigData.settings.parms[_slot].emulate = Util.ToBool(cmd[1]);
                                retval = ParmList();
                                break;
                            case "34":
                                ConfigData.settings.parms[_slot].scorelink_typ = cmd[1];
                                retval = ParmList();
                                break;
                            case "37":
                                ConfigData.settings.parms[_slot].modem_sysid = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "38":
                                ConfigData.settings.parms[_slot].modem_group_chan = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "39":
                                ConfigData.settings.parms[_slot].modem_group = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "40":
                                ConfigData.settings.parms[_slot].modem_chan = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "41":
                                ConfigData.settings.parms[_slot].modem_ant_select = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            case "42":
                                ConfigData.settings.parms[_slot].visitor_teamname = cmd[1];
                                retval = ParmList();
                                break;
                            case "43":
                                ConfigData.settings.parms[_slot].home_teamname = cmd[1];
                                retval = ParmList();
                                break;
                            case "44":
                                // Item 44 is an action, not a stored field. When the value reads
                                // as 1, the names trade places: visitor "A" and home "B" become
                                // visitor "B" and home "A". Any other value changes nothing but
                                // still reprints.
                                if (Util.bval(cmd[1]) == 1)
                                {
                                    string t = ConfigData.settings.parms[_slot].visitor_teamname;
                                    ConfigData.settings.parms[_slot].visitor_teamname = ConfigData.settings.parms[_slot].home_teamname;
                                    ConfigData.settings.parms[_slot].home_teamname = t;
                                }
                                retval = ParmList();
                                break;
                            case "45":
                                ConfigData.settings.parms[_slot].link_channel = Util.bval(cmd[1]);
                                retval = ParmList();
                                break;
                            default:
                                _cmdlevel = 0;
                                break;
                        }
                        break;
                }
            }
            catch
            {
                // Any exception inside the level switch is answered with the listing for the level
                // current at that moment. Causes include a missing value, a failed read or save,
                // or a bad index. A level already changed earlier in the same call stays changed.
                retval = ParmList();
            }
        }
        return retval;
    }

    /// <summary>
    /// Handles one line of operator input and returns the full reply: a leading line break, the
    /// ProcessParm output, and the Prompt for the new level. D in any case, alone or before '=',
    /// returns just "D" and leaves the menu level and slot unchanged.
    /// </summary>
    public static string Process(string input)
    {
        // Blocks the calling thread, checking once a second, until a scan thread started by an
        // earlier DS command has ended. No command runs while that thread is alive.
        while (_subtask != null && _subtask.IsAlive)
        {
            System.Threading.Thread.Sleep(1000);
        }
        
        // Clearing the finished thread lets later calls skip the wait until another DS starts one.
        _subtask = null;
        // Logs the raw input line, values included, before any parsing.
        Util.Debug.Print("Process Command Input:" + input);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("\r\n");
        try
        {
            // Splitting on '=' gives the item and value, so "42=EAGLES" becomes ["42", "EAGLES"].
            // Only the first two parts are used, so at level 5 "9=a=b" sets licenseexp to "a".
            // Empty parts are kept, so "11=" at level 1 sets the site to an empty string.
            string[] words = input.Split('=', System.StringSplitOptions.None);
            if (words[0].ToUpper() != "D")
            {
                string parm = ProcessParm(words);
                // "*WAIT*" comes only from the DS case and is never shown to the operator.
                if (parm != "*WAIT*")
                {
                    sb.Append(parm);
                    sb.Append(Prompt());
                }
                else
                {
                    // A started scan gets only this line, with no listing or prompt. The level
                    // stays 0, so the next input first waits for the scan and is then handled from
                    // the main menu.
                    sb.Clear();
                    sb.Append("\r\n< Press Enter >");
                }
            }
            else
            {
                // The reply is the bare letter, with no leading line break.
                sb.Clear();
                sb.Append("D");
            }
        }
        catch (System.Exception ex)
        {
            // Exceptions that escape ProcessParm or Prompt, and a null input failing at Split, are
            // logged. The reply then holds whatever was built before the failure, at least the
            // leading line break.
            Util.Debug.Print(ex.Message);
        }
        return sb.ToString();
    }
}
