/*
 * Checks how the point and line config enums map onto Gips7Classes. Each enum value must convert
 * to the class with the same integer and back again, and the classification predicates must agree
 * with the kind of enum it came from. Short numbers outside the class range must give null instead
 * of a class.
 */
using System;
using Gips.Interface;
using Xunit;

namespace FOG.Tests
{
    public class GipsInterfaceTests
    {
        [Fact]
        public void PointAndLineClassesConvertBothWays()
        {
            foreach (EPointConfigObjekttyp point in Enum.GetValues(typeof(EPointConfigObjekttyp)))
            {
                // cls.Value is read without a null check, so a missing mapping fails the test with
                // an exception rather than an assertion.
                Gips7Classes? cls = GipsObjekttyp.ToGips7Classes(point);
                Assert.Equal((int)point, (int)cls.Value);
                Assert.Equal(point, GipsObjekttyp.ToPointConfigObjekttyp(cls.Value));
                Assert.False(GipsObjekttyp.IsLine(cls.Value));
            }
            foreach (ELineConfigObjekttyp line in Enum.GetValues(typeof(ELineConfigObjekttyp)))
            {
                Gips7Classes? cls = GipsObjekttyp.ToGips7Classes(line);
                Assert.Equal((int)line, (int)cls.Value);
                Assert.Equal(line, GipsObjekttyp.ToLineConfigObjekttyp(cls.Value));
                // Every line class must count as a Kante and never as a point, so the two groups
                // do not overlap.
                Assert.True(GipsObjekttyp.IsKante(cls.Value));
                Assert.False(GipsObjekttyp.IsPoint(cls.Value));
            }
        }

        [Fact]
        public void AreasAndRainGaugesAreNeitherNodesNorLines()
        {
            // A rain gauge counts as a point but not as a node, so IsPoint covers more classes
            // than IsNode; an area is neither a point nor a line.
            Assert.True(GipsObjekttyp.IsPoint(Gips7Classes.RegenschreiberDO));
            Assert.False(GipsObjekttyp.IsNode(Gips7Classes.RegenschreiberDO));
            Assert.True(GipsObjekttyp.IsNode(Gips7Classes.SchachtDO));
            Assert.False(GipsObjekttyp.IsPoint(Gips7Classes.FlaecheDO));
            Assert.False(GipsObjekttyp.IsLine(Gips7Classes.FlaecheDO));
        }

        [Fact]
        public void NumbersOutsideTheClassRangeGiveNoClass()
        {
            // Five converts directly to RohrDO, while -1, -4 and 22 lie outside the range and must
            // give null instead of an undefined enum value.
            Assert.Equal(Gips7Classes.RohrDO, GipsObjekttyp.ToGips7Classes((short)5));
            Assert.Null(GipsObjekttyp.ToGips7Classes((short)-1));
            Assert.Null(GipsObjekttyp.ToGips7Classes((short)-4));
            Assert.Null(GipsObjekttyp.ToGips7Classes((short)22));
        }
    }
}
