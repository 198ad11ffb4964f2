/*
 * Provides native-interop helpers that read and write simulation structures through raw byte
 * offsets. They cover time-pattern lookups, pollutant concentration arithmetic, wide-character
 * string editing over ATL.br handles, and setup or teardown of routing, control and rule objects.
 * The string helpers form chains: the Assign helpers call AppendStringHandle or AppendString, and
 * both of those end in AppendStringWithLength, which uses SafeStringLength. Every Delete helper
 * first resets the object, then frees it only when bit 0 of flags is set, and returns the pointer
 * either way.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// The int at offset 12 chooses which argument indexes the multiplier table. The table is a run
    /// of doubles starting at offset 24, 8 bytes apart. For example, type 2 with hour 5 reads
    /// offset 24 + 40 = 64.
    /// </summary>
    internal static unsafe double GetPatternMultiplier(TimePattern* pattern, int month, int day, int hour)
    {
        switch (*(int*)((nint)pattern + 12))
        {
            // Type 0 uses month as an index from 0 to 11.
            case 0:
                if (month >= 0 && month < 12)
                {
                    return *(double*)((nint)pattern + 24 + month * 8);
                }
                break;
            // Type 1 uses day as an index from 0 to 6.
            case 1:
                if (day >= 0 && day < 7)
                {
                    return *(double*)((nint)pattern + 24 + day * 8);
                }
                break;
            case 2:
                if (hour >= 0 && hour < 24)
                {
                    return *(double*)((nint)pattern + 24 + hour * 8);
                }
                break;
            // Type 3 uses the hourly table only when day is 0 or 6; any other day returns 1.0.
            case 3:
                if (day == 0 || day == 6)
                {
                    if (hour >= 0 && hour < 24)
                    {
                        return *(double*)((nint)pattern + 24 + hour * 8);
                    }
                }
                break;
        }
        // An unknown type or an out-of-range index returns 1.0, so multiplying by the result
        // leaves a value unchanged.
        return 1.0;
    }
    /// <summary>
    /// Calls bop first, then frees the memory only when bit 0 of flags is set, so callers can tear
    /// down an object they do not own.
    /// </summary>
    internal static unsafe void* ReleaseTreatmentFunction(TreatmentVariableFunction* function, uint flags)
    {
        bop(function);
        if ((flags & 1u) != 0u)
        {
            delete(function);
        }
        return function;
    }
    /// <summary>
    /// Returns true exactly when bav returns 0.
    /// </summary>
    internal static unsafe bool AreStringsEqual(ATL.AtlStringHandle* str1, char* psz2)
    {
        int equal;
        if (bav(str1, psz2) == 0)
        {
            equal = 1;
        }
        else
        {
            equal = 0;
        }
        return equal != 0;
    }

    internal static unsafe ATL.AtlStringHandle* AssignStringBuffer(ATL.AtlStringHandle* str, char* pch, int nLength, ATL.IAtlStringMgr* pStringMgr)
    {
        ayk((ATL.br*)str, pch, nLength, pStringMgr);
        return str;
    }
    /// <summary>
    /// Checks for overflow before adding. For example, tLeft = int.MaxValue - 1 and tRight = 2
    /// gives 1 &lt; 2, so the method returns the negative code and leaves *ptResult unwritten.
    /// </summary>
    internal static unsafe int TryAddInt(int* ptResult, int tLeft, int tRight)
    {
        int hr;
        if (int.MaxValue - tLeft < tRight)
        {
            hr = -2147024809;
        }
        else
        {
            *ptResult = tLeft + tRight;
            hr = 0;
        }
        return hr;
    }
    /// <summary>
    /// After chy runs, the double at offset 600 is copied into offset 64, and offset 72 then takes
    /// the new value from 64, so all three end up equal.
    /// </summary>
    internal static unsafe void InitWeir(Weir* weir)
    {
        chy((Link*)weir);
        *(double*)((nint)weir + 64) = *(double*)((nint)weir + 600);
        *(double*)((nint)weir + 72) = *(double*)((nint)weir + 64);
    }
    internal static unsafe void ResetDynamicWave(DynamicWave* wave)
    {
        ResetRouting((Routing*)wave);
    }
    /// <summary>
    /// Calls bqh and then bqg, in that order, on the same Routing view.
    /// </summary>
    internal static unsafe void ResetKinematicWave(KinematicWave* wave)
    {
        bqh((Routing*)wave);
        bqg((Routing*)wave);
    }
    /// <summary>
    /// Stores the owning simulation pointer in the first slot of the routing object.
    /// </summary>
    internal static unsafe QualityRouting* InitQualityRouting(QualityRouting* routing, ExtranSimulationImpl* impl)
    {
        *(ExtranSimulationImpl**)routing = impl;
        return routing;
    }
    internal static unsafe void ResetQualityRouting(QualityRouting* routing)
    {
    }
    /// <summary>
    /// Advances a concentration by one step under first-order loss plus flushing. With no
    /// noticeable volume the result is 0; with a negligible exponent the input is returned
    /// unchanged.
    /// </summary>
    internal static double ComputeConcentrationDecay(double c, double v, double wIn, double qIn, double kDecay, double tStep)
    {
        // Returns 0 when the volume is below od, before v is ever used as a divisor.
        if (v < od)
        {
            return 0.0;
        }
        // Example: qIn = 2, v = 10, kDecay = 0.1, tStep = 5 gives exponent 1.5 and factor ≈ 0.223.
        // c = 10 becomes 2.23, and wIn = 4 adds 2 × 0.777 ≈ 1.55, giving about 3.78.
        double exponent = (qIn / v + kDecay) * tStep;
        // A very large exponent gives a factor near 0: c decays fully toward the inflow
        // concentration.
        if (exponent <= od)
        {
            return c;
        }
        double factor = System.Math.Exp(-exponent);
        c = c * factor;
        // The inflow term divides by qIn, so it is added only when qIn is above od.
        if (qIn > od)
        {
            c = c + wIn / qIn * (1.0 - factor);
        }
        return c;
    }
    /// <summary>
    /// Mixes stored volume v1 at concentration c with the inflow over tStep, then clamps the result
    /// to between 0 and the larger of c and wIn/qIn. Example: c = 2, v1 = 10, wIn = 3, qIn = 1,
    /// tStep = 10 gives (20 + 30) / 20 = 2.5, which stays under the limit of 3.
    /// </summary>
    internal static double ComputeMixedConcentration(double c, double v1, double wIn, double qIn, double tStep)
    {
        if (qIn <= od)
        {
            return c;
        }
        double inflowVolume = qIn * tStep;
        double inflowConcentration = wIn * tStep / inflowVolume;
        double upperLimit;
        if (c > inflowConcentration)
        {
            upperLimit = c;
        }
        else
        {
            upperLimit = inflowConcentration;
        }
        c = (c * v1 + wIn * tStep) / (v1 + inflowVolume);
        // The negated test also sends NaN to upperLimit.
        if (!(c < upperLimit))
        {
            c = upperLimit;
        }
        // The negated test also maps NaN and negative results to 0.
        if (!(c > 0.0))
        {
            c = 0.0;
        }
        return c;
    }
    /// <summary>
    /// A zero rate at offset 16 returns c unchanged and adds nothing to the running loss at offset
    /// 224. Example: c = 5, rate 0.1, tStep 4 gives 3. With v1 = 8, the loss is 2 × 8 / 4 = 4. When
    /// rate × tStep exceeds 1, the result clamps to 0 and all of c counts as loss.
    /// </summary>
    internal static unsafe double ComputePollutantOutflow(Pollutant* pollutant, double c, double v1, double tStep)
    {
        double decayRate = *(double*)((nint)pollutant + 16);
        if (decayRate == 0.0)
        {
            return c;
        }
        double reduced = c * (1.0 - decayRate * tStep);
        if (0.0 > reduced)
        {
            reduced = 0.0;
        }
        double loss = (c - reduced) * v1 / tStep;
        *(double*)((nint)pollutant + 224) = *(double*)((nint)pollutant + 224) + loss;
        return reduced;
    }
    internal static unsafe void* DeleteQualityRouting(QualityRouting* routing, uint flags)
    {
        ResetQualityRouting(routing);
        if ((flags & 1u) != 0u)
        {
            delete(routing);
        }
        return routing;
    }
    internal static unsafe void ResetRouting(Routing* routing)
    {
    }
    /// <summary>
    /// Zeroes offsets 64 to 80 here, then offsets 0 to 56 through ZeroRoutingTotals. Calling
    /// ZeroRoutingTotals alone leaves offsets 64 to 80 as they were.
    /// </summary>
    internal static unsafe RoutingTotals* InitRoutingTotals(RoutingTotals* totals)
    {
        *(double*)((nint)totals + 64) = 0.0;
        *(double*)((nint)totals + 72) = 0.0;
        *(double*)((nint)totals + 80) = 0.0;
        ZeroRoutingTotals(totals);
        return totals;
    }
    internal static unsafe void ResetRoutingTotals(RoutingTotals* totals)
    {
    }
    internal static unsafe void ZeroRoutingTotals(RoutingTotals* totals)
    {
        *(double*)totals = 0.0;
        *(double*)((nint)totals + 8) = 0.0;
        *(double*)((nint)totals + 16) = 0.0;
        *(double*)((nint)totals + 24) = 0.0;
        *(double*)((nint)totals + 32) = 0.0;
        *(double*)((nint)totals + 40) = 0.0;
        *(double*)((nint)totals + 48) = 0.0;
        *(double*)((nint)totals + 56) = 0.0;
    }
    internal static unsafe void ClearKeVector(std.ke* vector)
    {
        cme((std.kg*)vector);
    }
    internal static unsafe void ClearKfVector(std.kf* vector)
    {
        cme((std.kg*)vector);
    }
    /// <summary>
    /// Measures the source with axy and appends that many characters.
    /// </summary>
    internal static unsafe void AppendString(ATL.br* str, char* pszSrc)
    {
        AppendStringWithLength(str, pszSrc, axy(pszSrc));
    }
    internal static unsafe std.kf* ResetKfVector(std.kf* vector)
    {
        cmi((std.kg*)vector);
        return vector;
    }
    internal static unsafe bool IsKfEmpty(std.kf* vector)
    {
        bool empty = cmj((std.kg*)vector);
        return empty;
    }
    internal static unsafe Node** GetKfFirstNode(std.kf* vector)
    {
        Node** node = cmk((std.kg*)vector);
        return node;
    }
    internal static unsafe void SetKfNode(std.kf* vector, Node** _Val)
    {
        cmm((std.kg*)vector, _Val);
    }
    internal static unsafe void ClearKfList(std.kf* vector)
    {
        cml((std.kg*)vector);
    }
    internal static unsafe void ClearKhList(std.kh* list)
    {
        ClearKiList((std.ki*)list);
    }
    internal static unsafe void ClearKiList(std.ki* list)
    {
        cmn((std.kj*)list);
    }
    internal static unsafe void AppendStringWithLength(ATL.br* str, char* pszSrc, int nLength)
    {
        // Records the source position relative to the current buffer, in characters (two bytes
        // each), before axr can move the buffer. A source below the buffer turns into a huge
        // unsigned value.
        uint offset = (uint)(int)((nint)pszSrc - (nint)axl(str) >> 1);
        uint oldLength = (uint)axk(str);
        // A negative length reports the error code through ayh before anything is measured.
        if (nLength < 0)
        {
            ayh(-2147024809);
        }
        // Shortens nLength to the first terminator within that many characters; a null source
        // gives 0.
        nLength = SafeStringLength(pszSrc, (uint)nLength);
        // Same overflow guard as TryAddInt, applied to the combined length.
        if (int.MaxValue - nLength < (int)oldLength)
        {
            ayh(-2147024809);
        }
        int newLength = (int)oldLength + nLength;
        char* buffer = axr(str, newLength);
        // Only a source lying inside the old contents is re-pointed into the possibly new buffer,
        // so appending a string to itself copies valid characters.
        if (offset <= oldLength)
        {
            pszSrc = (char*)((nint)buffer + (int)(offset * 2u));
        }
        // Copies the new characters to the end of the old text, then axw fixes the new length.
        axt((char*)((nint)buffer + (int)(oldLength * 2u)), (uint)nLength, pszSrc, nLength);
        axw(str, newLength);
    }
    internal static unsafe std.kk* ResetIteratorAux(std.kk* iterator)
    {
        bxs((std._Iterator_base_aux*)iterator);
        return iterator;
    }
    /// <summary>
    /// wcsnlen stops at the first NUL or at sizeInXChar characters, whichever comes first.
    /// </summary>
    internal static unsafe int SafeStringLength(char* psz, uint sizeInXChar)
    {
        int length;
        if (psz == null)
        {
            length = 0;
        }
        else
        {
            length = (int)wcsnlen(psz, sizeInXChar);
        }
        return length;
    }
    internal static unsafe int CountFormattedChars(char* pszFormat, sbyte* args)
    {
        int count = _vscwprintf(pszFormat, args);
        return count;
    }
    internal static unsafe int FormatIntoBuffer(char* pszBuffer, uint nLength, char* pszFormat, sbyte* args)
    {
        int written = vswprintf_s(pszBuffer, nLength, pszFormat, args);
        return written;
    }
    /// <summary>
    /// Measures the formatted text first, grows the buffer to old + new characters, and writes at
    /// the old end. The size formattedLength + 1 leaves room for the terminator that vswprintf_s
    /// writes. Example: old 4 and formatted 3 give a buffer of 7, written from character 4 with
    /// size 4.
    /// </summary>
    internal static unsafe void AppendFormatted(ATL.AtlStringHandle* str, char* pszFormat, sbyte* args)
    {
        int formattedLength;
        int oldLength = axk((ATL.br*)str);
        formattedLength = CountFormattedChars(pszFormat, args);
        char* buffer = axr((ATL.br*)str, oldLength + formattedLength);
        FormatIntoBuffer((char*)((nint)buffer + oldLength * 2), (uint)(formattedLength + 1), pszFormat, args);
        axw((ATL.br*)str, oldLength + formattedLength);
    }
    /// <summary>
    /// Stores the simulation pointer at offset 0 and initialises the member at offset 4 with cmp.
    /// ResetControl undoes that member with cmq.
    /// </summary>
    internal static unsafe Control* InitControl(Control* control, ExtranSimulationImpl* impl)
    {
        *(ExtranSimulationImpl**)control = impl;
        cmp((std.km*)((nint)control + 4));
        return control;
    }
    internal static unsafe void ResetControl(Control* control)
    {
        cmq((std.km*)((nint)control + 4));
    }
    internal static unsafe void ClearKqList(std.kq* list)
    {
        cne((std.kr*)list);
    }
    internal static unsafe void* DeleteRulePremise(RulePremise* premise, uint flags)
    {
        ResetRulePremise(premise);
        if ((flags & 1u) != 0u)
        {
            delete(premise);
        }
        return premise;
    }
    internal static unsafe void* DeleteRuleAction(RuleAction* action, uint flags)
    {
        ResetRuleAction(action);
        if ((flags & 1u) != 0u)
        {
            delete(action);
        }
        return action;
    }
    /// <summary>
    /// Each parser holds a string handle at offset 4 that is released with ayf, like
    /// AtlStringHandle.DisposeString.
    /// </summary>
    internal static unsafe void ReleaseOperandParserString(OperandParser* parser)
    {
        ayf((ATL.AtlStringHandle*)((nint)parser + 4));
    }
    internal static unsafe void ReleaseObjectParserString(ObjectParser* parser)
    {
        ayf((ATL.AtlStringHandle*)((nint)parser + 4));
    }
    internal static unsafe void ReleaseAttributParserString(AttributParser* parser)
    {
        ayf((ATL.AtlStringHandle*)((nint)parser + 4));
    }
    internal static unsafe ATL.AtlStringHandle* AssignFromString(ATL.AtlStringHandle* target, ATL.br* str)
    {
        AssignStringObject((ATL.br*)target, str);
        return target;
    }
    internal static unsafe ATL.AtlStringHandle* AssignFromBuffer(ATL.AtlStringHandle* target, char* pszSrc)
    {
        AssignStringBuffer((ATL.br*)target, pszSrc);
        return target;
    }
    /// <summary>
    /// Walks forward from the first character while iswspace matches, so the characters removed are
    /// those at the start of the text. Example: "  ab" gives skipped = 2 and newLength = 2, and 3
    /// characters including the terminator move to the front.
    /// </summary>
    internal static unsafe ATL.AtlStringHandle* TrimTrailingWhitespace(ATL.AtlStringHandle* str)
    {
        char* current = axl((ATL.br*)str);
        while (IsWhitespaceChar(*current) != 0)
        {
            current = AdvanceChar(current);
        }
        // When nothing was skipped, the string is returned without touching its buffer.
        if ((nint)current != (nint)axl((ATL.br*)str))
        {
            int skipped = (int)((nint)current - (nint)axl((ATL.br*)str) >> 1);
            // axr may hand back a different buffer, so the scan position is rebuilt from skipped
            // rather than reused.
            char* buffer = axr((ATL.br*)str, axk((ATL.br*)str));
            current = (char*)((nint)buffer + skipped * 2);
            int newLength = axk((ATL.br*)str) - skipped;
            MoveMemorySafe((void*)buffer, (uint)((axk((ATL.br*)str) + 1) * 2), (void*)current, (uint)((newLength + 1) * 2));
            axw((ATL.br*)str, newLength);
        }
        return str;
    }
    internal static unsafe bool IsStringEmpty(ATL.br* str)
    {
        int empty;
        if (axk(str) == 0)
        {
            empty = 1;
        }
        else
        {
            empty = 0;
        }
        return empty != 0;
    }
    internal static unsafe void ClearKxList(std.kx* list)
    {
        cnr((std.ky*)list);
    }
    internal static unsafe ATL.AtlStringHandle* InitStringWithManager(ATL.AtlStringHandle* str, ATL.IAtlStringMgr* pStringMgr)
    {
        ayk((ATL.br*)str, pStringMgr);
        return str;
    }
    /// <summary>
    /// Routes through AppendStringHandle, so the source characters are added after the existing
    /// contents.
    /// </summary>
    internal static unsafe ATL.br* AssignStringObject(ATL.br* str, ATL.br* strSrc)
    {
        AppendStringHandle(str, strSrc);
        return str;
    }
    /// <summary>
    /// Routes through AppendString, so the source characters are added after the existing contents.
    /// </summary>
    internal static unsafe ATL.br* AssignStringBuffer(ATL.br* str, char* pszSrc)
    {
        AppendString(str, pszSrc);
        return str;
    }
    internal static unsafe void AppendStringHandle(ATL.br* str, ATL.br* strSrc)
    {
        AppendStringWithLength(str, axl(strSrc), axk(strSrc));
    }
    /// <summary>
    /// The result of memmove_s is passed to bcq.
    /// </summary>
    internal static unsafe void MoveMemorySafe(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        bcq(memmove_s(_S1, _S1max, _S2, _N));
    }
    /// <summary>
    /// Moves one wide character ahead, which is two bytes.
    /// </summary>
    internal static unsafe char* AdvanceChar(char* psz)
    {
        char* next = (char*)((nint)psz + 2);
        return next;
    }
    internal static int IsWhitespaceChar(char ch)
    {
        return iswspace(ch);
    }
    /// <summary>
    /// wcscspn gives the number of leading characters that are not in pszSet.
    /// </summary>
    internal static unsafe int CountLeadingNonMatches(char* pszBlock, char* pszSet)
    {
        int count = (int)wcscspn(pszBlock, pszSet);
        return count;
    }
    /// <summary>
    /// wcsspn gives the number of leading characters that are all in pszSet.
    /// </summary>
    internal static unsafe int CountLeadingMatches(char* pszBlock, char* pszSet)
    {
        int count = (int)wcsspn(pszBlock, pszSet);
        return count;
    }
    internal static unsafe void ResetRuleAction(RuleAction* action)
    {
        ResetRuleClause((RuleClause*)action);
    }
    /// <summary>
    /// Zeroes the ints at offsets 4, 8 and 12 and stores the owning rule at offset 24. Offset 12 is
    /// the relation that IsPremiseActive reads, so a freshly initialised premise falls through to
    /// bua.
    /// </summary>
    internal static unsafe RuleClause* InitRuleClause(RuleClause* clause, Rule* r)
    {
        *(int*)((nint)clause + 4) = 0;
        *(int*)((nint)clause + 8) = 0;
        *(int*)((nint)clause + 12) = 0;
        *(Rule**)((nint)clause + 24) = r;
        return clause;
    }
    internal static unsafe void ResetRuleClause(RuleClause* clause)
    {
    }
    internal static unsafe RulePremise* InitRulePremise(RulePremise* premise, Rule* r)
    {
        InitRuleClause((RuleClause*)premise, r);
        return premise;
    }
    internal static unsafe void ResetRulePremise(RulePremise* premise)
    {
        ResetRuleClause((RuleClause*)premise);
    }
    /// <summary>
    /// Relation 1 is true when the value at offset 16 lies in the half-open range [time1, time2).
    /// Relation 2 is true outside that range. Example: value 5 with times 4 and 6 gives true for
    /// relation 1 and false for relation 2. Any other relation calls bua with time1 only.
    /// </summary>
    internal static unsafe bool IsPremiseActive(RulePremise* premise, double time1, double time2)
    {
        int relation = *(int*)((nint)premise + 12);
        if (relation == 1)
        {
            double value = *(double*)((nint)premise + 16);
            return value >= time1 && value < time2;
        }
        if (relation == 2)
        {
            double value = *(double*)((nint)premise + 16);
            return value < time1 || value >= time2;
        }
        return bua(premise, time1);
    }
}
