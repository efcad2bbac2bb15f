/*
 * Converts pressure values between units by going through kilopascals. Each table unit's
 * Coefficient says how many of that unit make one kPa, so a value is divided by the source
 * coefficient and then multiplied by the target coefficient. The static constructor fills a lookup
 * table keyed by lowercase name before any TransferUnit or IsContainsUnit call runs, and the
 * private ToKPA and ToOther helpers read that table. The TransferUnit overloads differ in numeric
 * type, in whether a same-unit pair short-circuits, and in what they return on failure. They also
 * differ in where the target factor comes from: the table, a coefficient the caller supplies, or a
 * PressureUnit's ReferenceUnit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selbera.Domain.DataProcessing;

namespace torlaRia.Main
{
    public class PressureConversion
    {
        /// <summary>
        /// Static field initializers run before this body, so InitUnitCollection is already built
        /// here. Hashtable.Add throws on a repeated lowercase name, which makes type initialization
        /// fail. An empty collection would leave mUnit null, so every later lookup would throw.
        /// </summary>
        static PressureConversion()
        {
            for (int i = 0; i < InitUnitCollection.Length; i++)
            {
                if (mUnit == null)
                {
                    mUnit = new Hashtable();
                }
                mUnit.Add(InitUnitCollection[i].Name.ToLower(), InitUnitCollection[i]);
            }
        }

        /// <summary>
        /// Keys are PressureUnit.Name lowercased, such as "kgf/cm2"; Alias and OfficialName are
        /// never keys, so "HG" or "mmHg 0℃" are not found.
        /// </summary>
        private static Hashtable mUnit = null;

        /// <summary>
        /// Coefficients are units per one kPa: 1 kPa = 1000 Pa = 0.01 bar, so 2 bar converts as 2 /
        /// 0.01 = 200 kPa, and then 200 * 1000 = 200000 Pa.
        /// </summary>
        public static readonly PressureUnit[] InitUnitCollection = 
        {
            new PressureUnit("Pa","PA","Pa", new decimal(1000),"kPa",true),
            new PressureUnit("kPa","KPA","kPa", new decimal(1),"kPa",true),
            new PressureUnit("MPa","MPA","MPa", new decimal(0.001),"kPa",true),
            new PressureUnit("psi","PSI","psi", new decimal(0.1450377),"kPa",true),
            new PressureUnit("bar","BAR","bar", new decimal(0.01),"kPa",true),
            new PressureUnit("mbar","MBAR","mbar", new decimal(10),"kPa",true),
            new PressureUnit("inHg","INHG","inHg 0℃", new decimal(0.2953),"kPa",true),
            new PressureUnit("mmHg","HG","mmHg 0℃", new decimal(7.50062),"kPa",true),
            new PressureUnit("inH2O","INH2O","inH20 4℃", new decimal(4.01463),"kPa",true),
            new PressureUnit("mmH2O","H2O","mmH2O 4℃", new decimal(101.97448),"kPa",true),
            new PressureUnit("kgf/cm2","KGF","kgf/cm2", new decimal(0.010197),"kPa",true)
        };

        public static List<PressureUnit> EngineeringUnitCollection = null;


        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static string TransferUnit(string gValue, string gCurrentUnit, string gTargetUnit)
        {
            string tReturnValue = "";
            // These Trim calls sit outside the try, so a null argument throws
            // NullReferenceException to the caller instead of yielding an empty string.
            gValue = gValue.Trim().ToLower();
            gCurrentUnit = gCurrentUnit.Trim().ToLower();
            gTargetUnit = gTargetUnit.Trim().ToLower();

            // The blank check runs after trimming, so whitespace-only input also returns "".
            if (gValue == string.Empty || gCurrentUnit == string.Empty || gTargetUnit == string.Empty)
                return tReturnValue;

            // Worked example: "100" psi to kPa is 100 / 0.1450377 * 1, about 689.476.
            try
            {
                // Unlike the numeric overloads there is no same-unit shortcut, so psi to psi still
                // divides and multiplies by 0.1450377.
                decimal dValue = DataConverter.ToDecimal(gValue.Trim());

                //转换成压强
                dValue = dValue / ToKPA(gCurrentUnit);

                //转换到目标单位
                tReturnValue = (dValue * ToOther(gTargetUnit)) + "";
            }
            catch (System.Exception exception)
            {
                // A failure in DataConverter.ToDecimal or in the decimal arithmetic is logged and
                // gives "", the same value returned for blank input.
                LogWrapper.Exception(exception);
                tReturnValue = "";
            }

            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static double TransferUnit(double gValue, string gCurrentUnit, string gTargetUnit)
        {
            double tReturnValue = 0;

            // As in the string overload, a null unit name throws here, before the try.
            gCurrentUnit = gCurrentUnit.Trim().ToLower();
            gTargetUnit = gTargetUnit.Trim().ToLower();

            // Blank unit names return 0, not the input value.
            if (gCurrentUnit == "" || gTargetUnit == "")
            {
                return tReturnValue;
            }

            // Names that match after trimming and lowercasing return the input untouched and skip
            // the decimal round trip, so "PSI" and "psi" count as the same unit.
            if (gCurrentUnit.Equals(gTargetUnit))
            {
                return gValue;
            }

            try
            {
                // The double-to-decimal cast throws OverflowException for NaN, for infinities and
                // for magnitudes beyond decimal's range; the catch turns that into 0.
                decimal dValue = (decimal)gValue;

                //转换成压强
                dValue = dValue / ToKPA(gCurrentUnit);
                ////转换到目标单位
                tReturnValue = (double)(dValue * ToOther(gTargetUnit));

            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                tReturnValue = 0;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static double TransferUnit(double gValue, string gCurrentUnit, string gTargetUnit,bool IsCustome,decimal Coefficient)
        {
            double tReturnValue = 0;

            gCurrentUnit = gCurrentUnit.Trim().ToLower();
            gTargetUnit = gTargetUnit.Trim().ToLower();

            if (gCurrentUnit == "" || gTargetUnit == "")
            {
                return tReturnValue;
            }

            if (gCurrentUnit.Equals(gTargetUnit))
            {
                return gValue;
            }

            try
            {
                decimal dValue = (decimal)gValue;

                //转换成压强
                if (IsCustome)
                {
                    // With IsCustome, the caller's Coefficient replaces the table's target factor,
                    // so gTargetUnit matters only for the blank and same-unit checks: 50 kPa with
                    // Coefficient 2 gives 50 / 1 * 2 = 100.
                    tReturnValue = (double)(dValue / ToKPA(gCurrentUnit) * Coefficient);
                }
                else
                {
                    // Without IsCustome, this is the same two-step table conversion as the plain
                    // double overload, written as one expression.
                    tReturnValue = (double)(dValue / ToKPA(gCurrentUnit) * ToOther(gTargetUnit));
                }

            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                tReturnValue = 0;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static float TransferUnit(float gValue, string gCurrentUnit, string gTargetUnit)
        {
            float tReturnValue = 0;
            gCurrentUnit = gCurrentUnit.Trim().ToLower();
            gTargetUnit = gTargetUnit.Trim().ToLower();
            if (gCurrentUnit == "" || gTargetUnit == "")
            {
                return tReturnValue;
            }
            if (gCurrentUnit.Equals(gTargetUnit))
            {
                return gValue;
            }
            try
            {
                // Casting a NaN or infinite float to decimal throws and yields 0. The result is
                // narrowed back to float, so digits beyond float precision are lost.
                decimal dValue = (decimal)gValue;

                //转换成压强
                dValue = dValue / ToKPA(gCurrentUnit);
                ////转换到目标单位
                tReturnValue = (float)(dValue * ToOther(gTargetUnit));
            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                tReturnValue = 0;
            }
            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static decimal TransferUnit(decimal gValue, string gCurrentUnit, string gTargetUnit)
        {
            decimal tReturnValue = new decimal();

            gCurrentUnit = gCurrentUnit.Trim().ToLower();
            gTargetUnit = gTargetUnit.Trim().ToLower();
            if (gCurrentUnit == "" || gTargetUnit == "")
            {
                return tReturnValue;
            }
            // There is no same-unit shortcut and no cast, so the main failure here is decimal
            // overflow. Dividing a very large value by a small coefficient such as 0.001 for MPa
            // can overflow, and that returns 0.
            try
            {
                decimal dValue = gValue;

                //转换成压强
                tReturnValue = dValue / ToKPA(gCurrentUnit) * ToOther(gTargetUnit);
            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                tReturnValue = 0;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <param name="IsMulti">是否倍数</param>
        /// <returns></returns>
        public static decimal TransferUnit(decimal gValue, string gCurrentUnit, string gTargetUnit, bool IsMulti)
        {
            decimal tReturnValue = new decimal();

            gCurrentUnit = gCurrentUnit.Trim().ToLower();
            gTargetUnit = gTargetUnit.Trim().ToLower();
            if (gCurrentUnit == "" || gTargetUnit == "")
            {
                return tReturnValue;
            }
            try
            {
                decimal dValue = gValue;

                //转换成压强
                tReturnValue = dValue / ToKPA(gCurrentUnit) * ToOther(gTargetUnit);
            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                // On failure this overload returns the input value unchanged rather than 0.
                tReturnValue = gValue;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static decimal TransferUnit(decimal gValue, string gCurrentUnit, PressureUnit gTargetUnit)
        {
            decimal tReturnValue = new decimal();

            gCurrentUnit = gCurrentUnit.Trim().ToLower();

            // A null Name passes this check, because null is not "". The system-unit branch then
            // throws on Name.ToLower inside the try, and the result is 0.
            if (gCurrentUnit == "" || gTargetUnit == null || gTargetUnit.Name == "")
            {
                return tReturnValue;
            }

            try
            {
                decimal dValue = DataConverter.ToDecimal(gValue.ToString());
                // System units take their factor from the table under their own lowercase Name.
                if (gTargetUnit.IsSystemUnit)
                {
                    tReturnValue = dValue / ToKPA(gCurrentUnit) * ToOther(gTargetUnit.Name.ToLower());
                }
                else
                {
                    // Other units are first converted to their ReferenceUnit with the
                    // string-target overload, then scaled by their own Coefficient. A unit with
                    // ReferenceUnit "bar" and Coefficient 1000 turns 2 kPa into 0.02 bar and then
                    // into 20. A null ReferenceUnit throws inside that call and ends up here as 0.
                    tReturnValue = TransferUnit(gValue, gCurrentUnit, gTargetUnit.ReferenceUnit) * gTargetUnit.Coefficient;
                }
            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                tReturnValue = 0;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 根据单位获取转换系数
        /// </summary>
        /// <param name="gValue">当前值</param>
        /// <param name="gCurrentUnit">当前单位</param>
        /// <param name="gTargetUnit">目标单位</param>
        /// <returns></returns>
        public static decimal TransferUnit(decimal gValue, string gCurrentUnit, PressureUnit gTargetUnit, bool IsCustome)
        {
            decimal tReturnValue = new decimal();

            gCurrentUnit = gCurrentUnit.Trim().ToLower();

            if (gCurrentUnit == "" || gTargetUnit == null || gTargetUnit.Name == "")
            {
                return tReturnValue;
            }

            try
            {
                decimal dValue = DataConverter.ToDecimal(gValue.ToString());
                if (IsCustome)
                {
                    // IsCustome applies the unit's Coefficient directly against kPa and ignores
                    // both ReferenceUnit and IsSystemUnit.
                    tReturnValue = dValue / ToKPA(gCurrentUnit) * gTargetUnit.Coefficient;
                }
                else
                {
                    // Without IsCustome, the result matches the three-argument PressureUnit
                    // overload.
                    if (gTargetUnit.IsSystemUnit)
                    {
                        tReturnValue = dValue / ToKPA(gCurrentUnit) * ToOther(gTargetUnit.Name.ToLower());
                    }
                    else
                    {
                        tReturnValue = TransferUnit(gValue, gCurrentUnit, gTargetUnit.ReferenceUnit) * gTargetUnit.Coefficient;
                    }
                }
            }
            catch (System.Exception exception)
            {
                LogWrapper.Exception(exception);
                tReturnValue = 0;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 判断压强单位是否在系统中注册
        /// </summary>
        /// <param name="gCurrentUnit"></param>
        /// <param name="gTargetUnit"></param>
        /// <returns></returns>
        public static bool IsContainsUnit(string gCurrentUnit, string gTargetUnit)
        {
            bool tReturnValue = false;

            // Both names must be registered under their Name. This is how a caller can learn that
            // a unit is unknown, because TransferUnit quietly treats unknown names as kPa. A null
            // name throws.
            if (mUnit.ContainsKey(gCurrentUnit.ToLower().Trim()) && mUnit.ContainsKey(gTargetUnit.ToLower().Trim()))
            {
                tReturnValue = true;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 判断压强单位是否在系统中注册
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static bool IsContainsUnit(string unit)
        {
            bool tReturnValue = false;
            if (mUnit.ContainsKey(unit.ToLower().Trim()))
            {
                tReturnValue = true;
            }
            return tReturnValue;
        }

        /// <summary>
        /// 获取当前压强相对于Kpa的转换系数
        /// </summary>
        /// <param name="gUnit"></param>
        /// <returns></returns>
        private static decimal ToKPA(string gUnit)
        {
            // An unknown name falls back to a factor of 1 and is read as kPa: 3 "atm" to "pa"
            // gives 3 / 1 * 1000 = 3000.
            string tKeyUnit = gUnit.ToLower();
            decimal tReturnValue = new decimal(1);
            if (mUnit.ContainsKey(tKeyUnit))
            {
                PressureUnit tUnitEntity = mUnit[tKeyUnit] as PressureUnit;
                tReturnValue = tUnitEntity.Coefficient;
            }

            return tReturnValue;
        }

        /// <summary>
        /// 获取相对于Kpa的压强转换系数
        /// </summary>
        /// <param name="gUnit"></param>
        /// <returns></returns>
        private static decimal ToOther(string gUnit)
        {
            // Every caller in this class passes an already-lowercased name, so indexing with gUnit
            // finds the same entry that the ContainsKey check matched.
            string tKeyUnit = gUnit.ToLower();
            decimal tReturnValue = new decimal(1);
            if (mUnit.ContainsKey(tKeyUnit))
            {
                PressureUnit tUnitEntity = mUnit[gUnit] as PressureUnit;
                tReturnValue = tUnitEntity.Coefficient;
            }
            return tReturnValue;
        }
    }
}
