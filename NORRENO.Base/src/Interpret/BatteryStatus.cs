/*
 * Turns the battery fail and low digital inputs into one of four indicator states, and gives each
 * state a title and a green, not-green or undefined colour flag.
 */
using System;
using NORRENO.Base.Fields;
namespace NORRENO.Base.Interpret {
    public static class BatteryStatus {
        public const String Title = "Battery Status";
        public static String GetItemTitle(Int32 i) {
            switch(i) {
                case 0:
                    return "Fail";
                case 1:
                    return "Weak";
                case 2:
                    return "Normal";
                case 3:
                    return "Not defined";
            }
            throw new System.Exception("Invalid index.");
        }
        public static bool? IsItemIndexGreen(int i) {
            // Indexes 0 and 1 are not green, 2 is green, and 3 has no colour, so it gives null.
            if(i >= CountOfItems) throw new System.Exception("Invalid index.");
            if(i < 2) return false;
            else if(i == 2) return true;
            return null;
        }
        public const Int32 CountOfItems = 4;
        /// <summary>
        /// Определяет индекс индикатора.
        /// </summary>
        public static Byte DetectIndex(FtuFieldReadOnly ffr) {
            var fail = ffr[FtuFieldReadOnly.DigitalInputField.BatteryFail];
            var low = ffr[FtuFieldReadOnly.DigitalInputField.BatteryLow];
            // Fail takes priority: fail 1 gives index 0 whatever low is. Otherwise low 1 gives 1,
            // low 0 gives 2, and any other low value gives 3.
            if(fail == 1) return 0;
            if(low == 1) return 1;
            if(low == 0) return 2;
            return 3;
        }
    }
}
