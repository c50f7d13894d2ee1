/*
 * Builds the list of output protocols a device can be set to, based on its firmware version (a
 * double) and hardware version (an int). Each Protocol pairs a display string with a numeric id.
 * The ids skip values, and the list order follows the order of the Add calls, not the ids. Most
 * entries after the first few are added only above a firmware threshold, some also below an upper
 * bound, and three also need RTCAvailable to be true for the hardware. Every call returns a new
 * list, and nothing is shared between calls.
 */
using System;
using System.Collections.Generic;

namespace MiteVex.AppCode
{
    public static class ProtocolManager
    {
        /// <summary>
        /// The firmware checks are plain double comparisons, so 2.1 sorts below 2.15 and 2.982
        /// sorts above 2.98. The entries with no condition (ids 0–3, 5, 6, 10–14 and 16) are
        /// present for every version, including 0.
        /// </summary>
        public static List<Protocol> GetProtocols(double fwVersion, int hwVersion)
        {
            List<Protocol> protocols = new List<Protocol>();
            protocols.Add(new Protocol("$PSMCR,±xx.xxx,±yy.yyy<CR><LF>", 0));
            protocols.Add(new Protocol("$PSMCS,±xx.xxx,±yy.yyy,±hh.hh<CR><LF>", 1));
            protocols.Add(new Protocol("$PSMCA,±xx.xxx,±yy.yyy,±hh.hh,±ss.ss,±ww.ww<CR><LF>", 2));
            protocols.Add(new Protocol("$PSMCV,±xx.xxx,±yy.yyy,±hh.hh,±xv.xv,±yv.yv,±hv.hv<CR><LF>", 3));
            // Timestamped output needs both firmware 2.82 or later and hardware that passes
            // RTCAvailable. For example, firmware 2.9 on hardware 90 gets id 4, but the same
            // firmware on hardware 100 does not.
            if (fwVersion >= 2.82 && RTCAvailable(hwVersion))
            {
                protocols.Add(new Protocol("$PSMCT,YYYY/MM/DD,HH:MM:SS.HU,±xx.xx,±yy.yy,±hh.hh<CR><LF>", 4));
            }
            protocols.Add(new Protocol("$PSMCFnnnnnnn,±xx.xxx,±yy.yyy,±hh.hh,±ss.ss,±ww.ww<CR><LF>", 5));
            protocols.Add(new Protocol("TSS1", 6));
            if (fwVersion >= 2.1)
            {
                protocols.Add(new Protocol("$PSXN for Rolls-Royce DP ($PSXN,,,±x.xxx,±y.yyy,±h.hhh,,,*cs<CR><LF>)", 8));
            }
            protocols.Add(new Protocol("$PSMCH,±xx.xxx,±yy.yyy,±hh.hh,±hv.hv<CR><LF>", 10));
            protocols.Add(new Protocol("Binary String 2", 11));
            protocols.Add(new Protocol("$PSMCD,±xx.xx,±yy.yy,±xv.xv,±yv,yv,±zv.zv,c*cs<CR><LF>", 12));
            protocols.Add(new Protocol("Atlas", 13));
            protocols.Add(new Protocol("$PSMCC,+xx.xx,+yy.yy,+zzz.z,+ss.ss,+ww.ww,+hh.hh,+sv.sv,+sw.sw,+hv.hv,+ax.axa,+ay.aya,+az.aza*cs", 14));
            if (fwVersion >= 2.01)
            {
                protocols.Add(new Protocol("Simrad EM3000", 15));
            }
            if (fwVersion >= 2.15)
            {
                protocols.Add(new Protocol("Simrad EM1000", 20));
            }
            protocols.Add(new Protocol("Analog1 Heave +/-0.5 m = +/-10V, Heave Rate +/-0.2 m/s = +/-10V, Heave Acc +/-0.1 ms2 = +/-10V ", 16));
            // && binds tighter than ||, so this reads as (2.08 to just under 2.1) or 2.16 and
            // above. Firmware 2.09 gets id 18, 2.12 does not, and 2.2 does again.
            if (fwVersion >= 2.08 && fwVersion < 2.1 || fwVersion >= 2.16)
            {
                protocols.Add(new Protocol("$PRDID,±yy.yy,±xx.xx,±hhh.hh<CR><LF>", 18));
            }
            if (fwVersion >= 2.3)
            {
                protocols.Add(new Protocol("Analog2 Roll +/-10 degree = +/-10V Pitch +/-10 degree = +/-10V Heave +/-10m = +/-10V", 23));
                protocols.Add(new Protocol("Analog3 Roll +/-30 degree = +/-10V Pitch +/-30 degree = +/-10V Heave +/-10m = +/-10V", 24));

                protocols.Add(new Protocol("$PSMCM,+xx.xx,+yy.yy,+zzz.z,+ss.ss,+ww.ww,+hh.hh,+xv.xv,+yv.yv,+zv.zv,+ax.axa,+ay.aya,+az.aza*cs", 22));
            }
            // Upper bound: from 3.88 on, DD50 (id 25) and the block of ids 26–32 below are left
            // out.
            if (fwVersion >= 2.3 && fwVersion < 3.88)
            {
                protocols.Add(new Protocol("DD50", 25));
            }
            if (fwVersion >= 2.36 && fwVersion < 3.88)
            {
                protocols.Add(new Protocol("MDL", 26));
                protocols.Add(new Protocol("Digilog/Oceantools", 27));
                protocols.Add(new Protocol("CDL1", 28));
                protocols.Add(new Protocol("CDL Microtilt", 29));
                protocols.Add(new Protocol("TCM2", 30));
                protocols.Add(new Protocol("TRO", 31));
                protocols.Add(new Protocol("TRH", 32));
            }
            if (fwVersion >= 2.37)
            {
                protocols.Add(new Protocol("Analog4 Roll 0-20 degrees = 4-20 mA, Pitch 0-20 degrees = 4-20 mA", 34));
            }
            if (fwVersion >= 2.56)
            {
                protocols.Add(new Protocol("$SELLEZO BoschRexroth", 35));
            }
            if (fwVersion >= 2.58)
            {
                protocols.Add(new Protocol("$PSMCB,±xx.xx,±yy.yy,±zz.zz,±xv.xv,±yv.yv,±zv.zv,±GG.GGG,±HH.HHH,±II.III,±ss.ss,±ww.ww,±hh.hh,±sv.sv,±sw.sw,±hv.hv,±ax.axa,±ay.aya,±az.aza", 36));
            }
            if (fwVersion >= 2.82 && RTCAvailable(hwVersion))
            {
                protocols.Add(new Protocol("$PSMCG,date,time,±xx.xx,±yy.yy,±ww.ww,±ss.ss,±hh.hh,±ax.axa,±ay.aya,±az.aza*cs", 37));
            }
            if (fwVersion >= 2.94)
            {
                protocols.Add(new Protocol("$PSMCI,+rr.rr,+pp.pp,+yyy.y,+xv.xv,+yv.yv,+zv.zv,+ss.ss,+ww.ww,+hh.hh,+sv.sv,+sw.sw,+hv.hv*cs", 39));
                protocols.Add(new Protocol("Analog5 Heave +/-6 m = 4-20 mA, Pitch +/-60 deg = 4-20 mA, Roll +/-60 deg = 4-20 mA, Ready Signal(Not Ready = 8mA, Ready = 16mA)", 40));
            }
            if (fwVersion >= 2.98)
            {
                protocols.Add(new Protocol("TSS3", 41));
            }
            if (fwVersion >= 2.982)
            {
                protocols.Add(new Protocol("Analog6 Heave amplitude +/-5 m = +/-10 V, Heave velocity +/-5 m/s = +/-10 V, Heave acc +/-5 ms2 = +/-10 V ", 42));
            }
            if (fwVersion >= 2.984 && RTCAvailable(hwVersion))
            {
                protocols.Add(new Protocol("$PSMCJ,date,time,±xx.xx,±yy.yy,±GG.GGG,±HH.HHH,±hh.hh,±ax.axa,±ay.aya,±az.aza", 43));
            }
            // The != test is an exact double match, so only a version equal to 2.989 is excluded;
            // 2.9885 and 2.99 both get ids 44–46.
            if (fwVersion >= 2.986 && fwVersion != 2.989)
            {
                protocols.Add(new Protocol("Binary String 4", 44));
                protocols.Add(new Protocol("$PRDID,±yy.yy,±xx.xx,±hhh.hh*cs<CR><LF>", 45));
                protocols.Add(new Protocol("Analog7 Heave amplitude +/-5 m = 4-20mA, Heave velocity +/-5 m/s = 4-20mA, Heave acc +/-5 ms2 = 4-20mA ", 46));
            }
            if (fwVersion >= 2.988)
            {
                protocols.Add(new Protocol("$PSXN,status,token,+/-x.xxx,+/-y.yyy,,,,*cs<CR><LF>", 47));
            }
            if (fwVersion >= 3.16)
            {
                protocols.Add(new Protocol("$PSMCK,±hh.hhh,±hv.hvv,±az.aza,±rr.rr,±pp.pp,ccccc*cs", 50));
            }
            if (fwVersion >= 3.46)
            {
                protocols.Add(new Protocol("$PSXN,status,token,+/-a.zaz,+/-h.hhh,+/-h.vhv,,,*cs<CR><LF>", 51));
            }
            if (fwVersion >= 3.88)
            {
                // Id 33 is added last even though its number is lower than most, so code must not
                // assume the list is sorted by id.
                protocols.Add(new Protocol("$PSMCB+$PSCMU", 33));
            }
            return protocols;
        }

        /// <summary>
        /// True for hardware 1083 and above, or for 83 through 99. For example, 1083 and 90 are
        /// true, while 82, 100 and 1082 are false.
        /// </summary>
        public static bool RTCAvailable(int hwVersion)
        {
            return hwVersion >= 1083 || (hwVersion >= 83 && hwVersion <= 99);
        }

    }
}
