using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;
using Xunit;

namespace LanneZa.Tests
{
    /// <summary>
    /// The client's protocol against the book service stand-in.
    /// </summary>
    public class ServiceTests : TestEnv
    {
        public ServiceTests()
        {
            Manager.getInstance().initFirst("");
        }

        [Fact]
        public void login_rightPassword_succeeds_wrongOrUnknown_fails()
        {
            using (new BookService())
            {
                string strMsg, strNick, strId;

                Assert.Equal(EM_ResultCode.RC_InitCode_Succ, ServerManager.doLogIn("reader", "reader123", out strMsg, out strNick, out strId, "1"));
                Assert.Equal("Reader", strNick);
                Assert.Equal(EM_ResultCode.RC_Login_Fail, ServerManager.doLogIn("reader", "wrong", out strMsg, out strNick, out strId, "1"));
                Assert.Equal(EM_ResultCode.RC_Login_Fail, ServerManager.doLogIn("nobody", "reader123", out strMsg, out strNick, out strId, "1"));
            }
        }
    }
}
