/*
 * Check-in messages: fetching returns a PsCheckInInfo with progress totals and a list of day
 * entries. Claiming sends a dayNumber and gets that dayNumber back with the refreshed info.
 */
using System.Collections.Generic;

public class PsCheckInEntry
{
    public int dayNumber { get; set; }

    public float displayCashAmount { get; set; }

    public int stateCode { get; set; }

    public int noAudit { get; set; }
}

public class PsCheckInInfo
{
    public int dayNumber { get; set; }

    public int progress { get; set; }

    public int totalProgress { get; set; }

    public List<PsCheckInEntry> entries { get; set; }
}

public class CsCheckInGetCheckInInfo
{
}

public class ScCheckInGetCheckInInfo
{
    public PsCheckInInfo checkInInfo { get; set; }
}

public class CsCheckInGetReward
{
    public int dayNumber { get; set; }
}

public class ScCheckInGetReward
{
    public int dayNumber { get; set; }

    public PsCheckInInfo checkInInfo { get; set; }
}
