/*
 * Declares shared state and option enums for the Ixtario namespace; most start at 0, but
 * enumTypeDay starts at 1.
 */
using System;
using System.Windows.Forms;

namespace Ixtario
{
    public enum LinkState { Disabled, Connected, Connecting }

    /// <summary>
    /// Values run 1 to 11 with no zero member, so a default or unset enumTypeDay holds 0, which
    /// matches no name.
    /// </summary>
    public enum enumTypeDay { WorkDays = 1, SatSun = 2, Holiday = 3, Mondey = 4, Tuesday = 5, Wednesday = 6, Thursday = 7, Friday = 8, Saturday = 9, Sunday = 10, OnDay = 11 }

    public enum enumTypeStatus { Exist, Action, Expression, Device, Connect, Processing, Technologists }

    public enum enumStatusDevice { None, Normal, Alarm }

    public enum enumStatusConnect { None, Normal, Alarm }

    public enum enumStatusProcessing { None, NewAlarm, Processing, Processed }

    public enum enumStatusTechnologists { None, OnTesting }

    public enum enumStatusExpression { Normal, Attention, Alarm }

    public enum enumStatusAction { None, Passiv, HalfActiv, Activ }

    /// <summary>
    /// AllDeny is 0 and thus the default policy.
    /// </summary>
    public enum enumLogicSheduler { AllDeny = 0, AllAllow = 1 }

    /// <summary>
    /// Del is 0, so a default enumStatusExist reads as Del rather than Off or On.
    /// </summary>
    public enum enumStatusExist { Del = 0, Off = 1, On = 2 }

    public enum enumInterface { hidden, label, textbox, combobox, updown, datapicker }

    public enum enumDataType { Binary, Byte, Short, Int, Long, Float, Double, Bool, Char, DateTime }

    public enum enumClassType { Abstract, Specific, Completed }
    
    public enum enumEdit { None, Add, Edit, Del}
    
    public enum enumViewControl { Vertical, Horizontal}

    public enum enumInitialPosition { Right, Left, Top, Bottom}
}
