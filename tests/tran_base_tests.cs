using tran_base;
using Xunit;

namespace transducer_control.tests
{
    public unsafe class tran_base_tests
    {
        [Fact]
        public void changed_block_fails_its_validator()
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
            Assert.Equal(0u, xdcr.User_Valid());
            ((byte*)xdcr.V3INTERNALS)[5] ^= 0xFF;
            Assert.Equal(6u, xdcr.User_Valid());
        }
    }
}
