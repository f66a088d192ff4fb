using System;
using Galdalin.CommonLibrary.Infrastructure;
using Xunit;

namespace Galdalin.CommonLibrary.Tests
{
    public class LazyPropertyTests
    {
        [Fact]
        public void AFailingOrRejectedValueIsNotCached()
        {
            var property = new LazyProperty<string>();
            int calls = 0;

            Assert.Equal("error", property.Get(() => { calls++; throw new InvalidOperationException(); }, "error"));
            Assert.Equal("error", property.Get(() => { calls++; return ""; }, v => v == "", "error"));
            Assert.Equal("value", property.Get(() => { calls++; return "value"; }, "error"));
            Assert.Equal("value", property.Get(() => { calls++; return "other"; }, "error"));
            Assert.Equal(3, calls);
        }
    }
}
