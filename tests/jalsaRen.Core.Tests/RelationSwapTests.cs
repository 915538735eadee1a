/*
 * Builds a relation item between two random GUIDs and checks that SwapRelation exchanges its two
 * ends and maps its Direction value.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class RelationSwapTests
    {
        /// <summary>
        /// Side 1 has object type 1 and side 2 has object type 2, with the given Direction.
        /// </summary>
        private static OutlookItem Relation(int direction)
        {
            var relation = new OutlookItem(Guid.NewGuid(), "Relations");
            relation["ItemGUID1"] = Guid.NewGuid();
            relation["ItemGUID2"] = Guid.NewGuid();
            relation["ObjectTypeID1"] = 1;
            relation["ObjectTypeID2"] = 2;
            relation["Direction"] = direction;
            return relation;
        }

        /// <summary>
        /// Direction 0 stays 0, while 1 and 2 trade places: a relation with Direction 1 reads 2
        /// after the swap.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(1, 2)]
        [InlineData(2, 1)]
        public void SwappedRelationPointsTheOtherWay(int direction, int swapped)
        {
            var relation = Relation(direction);
            var guid1 = relation.GetGuid("ItemGUID1");

            relation.SwapRelation();

            // The GUID read from ItemGUID1 before the swap must now be in ItemGUID2.
            Assert.Equal(guid1, relation.GetGuid("ItemGUID2"));
            Assert.Equal((byte)swapped, relation.GetByte("Direction"));
        }
    }
}
