/*
 * Returns local time from DateTime.Now, so the device clock decides it.
 */
using System;

public static class DateTimeHelper
{
    public static DateTime GetTimeNow()
    {
        return DateTime.Now;
    }
}
