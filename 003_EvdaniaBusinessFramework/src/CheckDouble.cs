/*
 * Checks a value, converted to double, against an optional Lower and Upper bound. It returns null
 * when the value is null or in range, and otherwise a result from CreateResult with a formatted
 * range message. IncludeBoundaries decides whether a value equal to a bound passes. The message
 * chosen depends on whether one or both bounds are set.
 */
using System;
using Evdania.Business.Framework;

namespace Evdania.Business.Framework {
    public class CheckDouble : CheckNumber {
        public double? Lower { get; set; }
        public double? Upper { get; set; }

        public override ValidateResult Validate<T>(IValidateObject entity, T wert1) {
            if (wert1 == null) return null;
            ValidateResult result = CreateResult();
            double wert = System.Convert.ToDouble(wert1);

            if (includeBoundaries) {
                // Inclusive mode fails only strictly outside the bounds: with Lower 0 and Upper
                // 10, a value of 10 passes.
                if ((Lower != null) && (wert < (double)Lower) && (Lower != null)) {
                    if (Upper != null) {
                        result.Message = string.Format(Validation.RangeInclude, wert, Lower, Upper);
                    } else {
                        result.Message = string.Format(Validation.RangeIncludeLower, wert, Lower);
                    }

                    return result;
                }
                if ((Upper != null) && (wert > (double)Upper) && (Upper != null)) {
                    if (Lower != null) {
                        result.Message = string.Format(Validation.RangeInclude, wert, Lower, Upper);
                    } else {
                        result.Message = string.Format(Validation.RangeIncludeUpper, wert, Upper);
                    }

                    return result;
                }
            } else {
                // Exclusive mode also fails on the bound itself: with Lower 0 and Upper 10, a
                // value of 10 fails with the RangeExclude message.
                if ((Lower != null) && (wert <= (double)Lower) && (Lower != null)) {
                    if (Upper != null) {
                        result.Message = string.Format(Validation.RangeExclude, wert, Lower, Upper);
                    } else {
                        result.Message = string.Format(Validation.RangeExcludeLower, wert, Lower);
                    }

                    return result;
                }
                if ((Upper != null) && (wert >= (double)Upper) && (Upper != null)) {
                    if (Lower != null) {
                        result.Message = string.Format(Validation.RangeExclude, wert, Lower, Upper);
                    } else {
                        result.Message = string.Format(Validation.RangeExcludeUpper, wert, Upper);
                    }

                    return result;
                }
            }
            // Null means the value passed.
            return null;
        }
    }
}
