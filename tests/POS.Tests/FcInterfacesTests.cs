/*
 * Checks that FcInterfaces.getMoneyDataSelect returns one row for each checked pay-type setting,
 * carrying its FCode as pj_jsfs and the pay type's summed FAmount minus FCheckAmount.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace POS.Tests
{
    [Collection("db")]
    public class FcInterfacesTests
    {
        [Fact]
        public void MoneyDataSumsUncheckedAmountsPerPaymentType()
        {
            // For pay type 0 the differences are 20, 0 and 10.5, which sum to 30.5. Pay type 5 has
            // no account rows and so gets 0. The FDatatype 1 row for pay type 9 is expected to be
            // left out of the result.
            DataHelperLocal.ExecuteSQL(@"delete from t_FC_Interface
                delete from t_PosClassAccount
                insert into t_FC_Interface (FPayID, FCode, FVales, FChecked, FExplanation, FDatatype) values (0, 'XJ', '1001', 1, N'现金', 2)
                insert into t_FC_Interface (FPayID, FCode, FVales, FChecked, FExplanation, FDatatype) values (5, 'YHK', '1002', 1, N'银行卡', 2)
                insert into t_FC_Interface (FPayID, FCode, FVales, FChecked, FExplanation, FDatatype) values (9, 'CS', 'x', 1, N'参数', 1)
                insert into t_PosClassAccount (FPayID, FAmount, FCheckAmount) values (0, 100, 80)
                insert into t_PosClassAccount (FPayID, FAmount, FCheckAmount) values (0, 50, 50)
                insert into t_PosClassAccount (FPayID, FAmount, FCheckAmount) values (0, 30.5, 20)");

            DataTable dt = FcInterfaces.getMoneyDataSelect();

            Assert.Equal(new[] { 0, 5 }, dt.Rows.Cast<DataRow>().Select(r => (int)r["FPayID"]));
            Assert.Equal(30.5m, (decimal)dt.Rows[0]["FAmount"]);
            Assert.Equal(0m, (decimal)dt.Rows[1]["FAmount"]);
            Assert.Equal("XJ", dt.Rows[0]["pj_jsfs"]);
        }
    }
}
