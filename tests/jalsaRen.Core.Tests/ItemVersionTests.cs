/*
 * Checks ItemVersion equality. Same ItemID, ParentID, Version and ItemState are equal, while a
 * change of only Version or only ItemState makes two instances differ.
 */
using jalsaRen.Core.DataInterface;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class ItemVersionTests
    {
        [Fact]
        public void SameItemAtAnotherVersionOrStateIsDifferent()
        {
            var a = new ItemVersion { ItemID = "1", ParentID = "p", Version = 2, ItemState = 1 };
            Assert.Equal(a, new ItemVersion { ItemID = "1", ParentID = "p", Version = 2, ItemState = 1 });
            Assert.NotEqual(a, new ItemVersion { ItemID = "1", ParentID = "p", Version = 3, ItemState = 1 });
            Assert.NotEqual(a, new ItemVersion { ItemID = "1", ParentID = "p", Version = 2, ItemState = 2 });
        }
    }
}
