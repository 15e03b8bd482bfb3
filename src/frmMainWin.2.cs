/*
 * Handles the till's keyboard-driven sale entry and line edits on the detail list bound through
 * binDetail. When txtSendKey is empty, Enter may offer add-price goods and then goes to checkout;
 * otherwise Enter adds an item, using a scale weight when one is showing. Quantity, price, amount
 * and discount edits come either straight from txtSendKey (A_SetEditRow) or from a pop-up dialog
 * (A_ShowInputForm). Each edit checks a permission through A_GetRsPos and the row's type, discount
 * flag and minimum discount, writes one field, commits with binDetail.EndEdit and then lets
 * A_SetCaltRow derive the other price fields. The currentAddPrzdm, currentAddPrzdmQty and
 * currentRowId fields carry the gift-row request that AddGiftRow uses after an item is added or a
 * quantity changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;
using BaseLib;
using ControlLib;
using System.Management;
using System.IO.Ports;


using Model;

namespace POS
{
    public partial class frmMainWin : BaseForm
    {
        //处理 Enter 按键。
        private void A_SetEnterKey()
        {
            // Set to true only when the quantity comes from the scale label; it is passed on to
            // AddDataRow with the row.
            bool bScale = false;//是否秤称
            // Empty input makes Enter a checkout request; any text is taken as an item code to
            // add.
            if (txtSendKey.Text == "")
            {
                //【mAddPriceGoods 加价购】
                if (binDetail.Count > 0)
                {
                    // The detail table is read directly so that every row can be scanned for
                    // add-price and promotion fields.
                    DataTable dt = binDetail.DataSource as DataTable;
                    bool isExistGift = false; //为加购商品时，无法再参加加价购
                    if (dt != null && dt.Columns.Contains("mFPromType") && dt.Rows.Count > 0)
                    {
                        // A row of promotion type 150 is an add-price item already in the order,
                        // so the add-price offer is not shown again once one exists.
                        isExistGift = dt.AsEnumerable().Any(row => !row.IsNull("mFPromType") && Convert.ToInt32(row["mFPromType"]) == 150);
                    }
                    if(!isExistGift)
                    {
                        // Promotion codes and item IDs of all rows are collected, with null cells
                        // skipped; together they select which add-price offers apply to this
                        // order.
                        List<int> przdmList = dt.AsEnumerable().Where(row => !row.IsNull("mF_Przdm")).Select(row => Convert.ToInt32(row["mF_Przdm"])).ToList();//取得赠品根据
                        List<int> goodsItemId = dt.AsEnumerable().Where(row => !row.IsNull("mFItemID")).Select(row => Convert.ToInt32(row["mFItemID"])).ToList();
                        // An empty result means no offer applies, so no dialog is shown and Enter
                        // goes straight on to checkout.
                        List<ConditonParam> przbobj = new SysFunction().GetPromotionPriceByConditon_addPrice(przdmList, goodsItemId);
                        if (przbobj.Count > 0)
                        {
                            frmAddPriceGoods frm = new frmAddPriceGoods();
                            frm.Owner = this;
                            frm.StartPosition = FormStartPosition.CenterScreen;
                            frm.resultParam = przbobj;
                            // Both values stay empty unless the dialog returns OK, so a cancelled
                            // dialog adds nothing.
                            string selPrzdm = "";
                            string selPrice = "";
                            if (frm.ShowDialog() == DialogResult.OK)
                            {
                                selPrzdm = frm.selectPrzdm;
                                selPrice = frm.selectPrice;
                            }
                            frm.Dispose();
                            if (selPrzdm != "")
                            {
                                // The quantity typed in txtGetQty is passed along with the chosen
                                // code and price.
                                decimal getqty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
                                // The selected promotion code is added as a new row with price
                                // mode 1 and the price picked in the dialog.
                                AddPriceDataRow(selPrzdm, 1, getqty, false, Convert.ToDecimal(selPrice));
                            }
                        }
                    }
                }
                // Checkout is reached whether or not an add-price item was chosen, and also when
                // the list is empty.
                btnBalance_Click(null, null);
            }
            else
            {
                //秤称数据处理
                decimal dQty = CommFunc.ConvertDBNullToDecimal(txtGetQty.Text.ToString());
                // The scale reading replaces the typed quantity only when the footer quantity
                // panel is visible and the label parses to a positive number. For example, "0.352"
                // gives dQty 0.352 with bScale true, while "0" or non-numeric text keeps the typed
                // quantity.
                if (lblScaleQty.Text.Length > 0 && pnlData_FooterQty.Visible)
                {
                    decimal dBack;
                    if (decimal.TryParse(lblScaleQty.Text, out dBack))
                    {
                        if (dBack > 0)
                        {
                            dQty = dBack;
                            bScale = true;
                        }
                    }
                }

                // Items entered by code are added with price mode 0.
                int iPriceMode = 0;
                // The text in txtSendKey is used as the item code, with the quantity worked out
                // above.
                AddDataRow(txtSendKey.Text, iPriceMode, dQty, bScale, false,0);
                // Read right after AddDataRow: a positive promotion code adds the matching gift
                // row for the recorded quantity and source row, with false as the last argument,
                // whereas the quantity edit path passes true.
                if (currentAddPrzdm > 0)
                {
                    AddGiftRow(currentAddPrzdmQty, currentAddPrzdm, currentRowId, false);
                }
            }
        }

        //判断商品行是否可编辑
        private bool CaneEditRowData()
        {
            // With no rows there is no current row to edit, so false is returned without a
            // message.
            if (binDetail.Count < 1)
                return false;

            // Only the row under the binding's cursor is checked.
            DataRow drCur = ((DataRowView)binDetail.Current).Row;

            int iPromType = CommFunc.ConvertDBNullToInt32(drCur["mFPromType"]);
            // Add-price rows (promotion type 150) are locked against all single-row edits.
            if (iPromType == 150)
            {
                System.Windows.Forms.MessageBox.Show("加购商品不允许编辑");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies a value typed into txtSendKey to the current row. hdatatype 1 sets the quantity,
        /// 2 the actual unit price, 3 the actual amount and 4 the discount. Each case first checks
        /// its permission and the row's restrictions, and any failure returns before the commit and
        /// recalculation at the end.
        /// </summary>
        private void A_SetEditRow(int hdatatype, decimal hvalue)
        {
            //判断是否是商品行
            if (!CaneEditRowData()) return;

            // CaneEditRowData has already returned false for an empty list, so this return is
            // reached only when rows exist.
            if (binDetail.Count < 1) return;
            DataRow drCur = null;

            switch (hdatatype)
            {
                case 1://改变数量
                    // The operator must hold the quantity-change permission before any quantity
                    // check runs.
                    if (!A_GetRsPos("mChanegelsj", true, 0, true, true)) return;
                    drCur = ((DataRowView)binDetail.Current).Row;
                    long rowId = CommFunc.ConvertDBNullToInt64(drCur["rowId"]);
                    long sourceRowId = CommFunc.ConvertDBNullToInt64(drCur["sourceRowId"]);
                    // The row's promotion code selects the branch of the repricing switch below.
                    string code = drCur["code"].ToString();

                    DataTable dtGoods = binDetail.DataSource as DataTable;
                    List<DataRow> lstAccesoryGoods = new List<DataRow>();

                    // A row bound to another row as its source cannot change quantity on its own.
                    if (sourceRowId > 0)
                    {
                        MessageBox.Show("绑定促销，不能直接修改");
                        return;
                    }
                    // The reverse case is checked too: if any row names this row as its source,
                    // this row is locked. Both ends of a bound pair are therefore protected.
                    foreach (DataRow dr in dtGoods.Rows)
                    {
                        if (CommFunc.ConvertDBNullToInt64(dr["sourceRowId"]) == rowId)
                        {
                            MessageBox.Show("绑定促销，不能直接修改");
                            return;
                        }
                    }
                    // Only plain goods rows (mFDataType 1, or 111 after a quantity discount) may have
                    // their quantity changed.
                    if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1 && CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 111)
                    {
                        // Type 111 is accepted here, unlike the price, amount and discount cases,
                        // which need exactly 1, so a line that already has a quantity discount can
                        // still change quantity.
                        MessageBox.Show("绑定促销，不能直接修改");
                        return;
                    }
                    // Zero is rejected; negative quantities pass this check.
                    if (hvalue == 0)
                    {
                        MessageBox.Show("数量不能为0", "提示：");
                        return;
                    }
                    //检查小数位
                    int iPriceMode = CommFunc.ConvertDBNullToInt32(drCur["FPriceMode"]); //0=非生鲜,1=生鲜,2=称重
                    // The decimal-place limit is checked only for price mode 0; modes 1 and 2 skip
                    // it.
                    if (iPriceMode == 0)
                    {
                        if (!SysFunction.VerifyQtyScale(CommFunc.ConvertDBNullToDouble(hvalue), iPriceMode))
                        {
                            MessageBox.Show("输入的数量小数位不能大于所设置的非生鲜商品数量小数位.");
                            return;
                        }
                    }
                    switch (code)
                    {
                        // The named quantity-discount code and every other code share one body, so
                        // every row is repriced the same way here.
                        case "GOODS_NUM_DISCOUNT":
                        default:
                            int userNum = 0;
                            decimal FDiscountType = 0;
                            decimal tempPrice = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);
                            // A line already at its quantity discount is priced again from the list price.
                            decimal tempActualPrice = CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) == 111 ? tempPrice : CommFunc.ConvertDBNullToDecimal(drCur["mFActualPrice"]);
                            decimal mReturnPrice = tempPrice;

                            int pType = 0;
                            int przdm = Convert.ToInt32(drCur["mFItemID"]);
                            int iPrzdm = CommFunc.ConvertDBNullToInt32(drCur["mF_Przdm"]);
                            string strDataID = "";
                            // Looks up the promotion price for the new quantity. Through its ref
                            // arguments it also returns the discount, a promotion type and a data
                            // ID, and the data ID tells whether a quantity discount applied.
                            mReturnPrice = new SysFunction().GetPromotionPriceByConditon(SysVar.iStockID, przdm, hvalue, tempPrice, tempActualPrice, iPrzdm, ref userNum, ref FDiscountType, ref pType, ref strDataID);

                            // A quantity-discount hit marks the row 111; any other result puts it
                            // back to plain type 1, so the marker is cleared when the quantity
                            // leaves the discount band.
                            if (strDataID == "GOODS_NUM_DISCOUNT")
                            {

                                drCur["mFActualPrice"] = mReturnPrice;
                                drCur["mFDiscount"] = FDiscountType;
                                drCur["mFDataType"] = 111; //促销数量打折
                            }
                            else
                            {
                                drCur["mFDataType"] = 1;
                                drCur["mFActualPrice"] = mReturnPrice;
                                drCur["mFDiscount"] = FDiscountType;
                            }

                            // Example: quantity 3, list price 5.00 and returned price 4.50 give
                            // mFAmount 15.00 and an actual amount of 13.50 before
                            // GetRealAmountRow. mFDisAmount is the difference between the two
                            // stored amounts.
                            drCur["mFActualAmount"] = System.Math.Round(new SysFunction().GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(hvalue * mReturnPrice)), 2, MidpointRounding.AwayFromZero);
                            drCur["mFAmount"] = System.Math.Round(hvalue * tempPrice, 2, MidpointRounding.AwayFromZero);
                            drCur["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drCur["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]);
                            // Any earlier reduction on the row is cleared, because the amounts
                            // have just been worked out again from scratch.
                            drCur["mFReduceAmount"] = 0;
                            break;
                    }

                    // The quantity is written only after the amounts above have been computed from
                    // hvalue.
                    drCur["mFQty"] = hvalue;
                    break;
                case 2://改变单价
                    // Price changes need the price-change permission. The row must be plain type
                    // 1, allow discounting (mFDiscount2 of 1) and not be a count-consumption item
                    // (Fcompagesflag 3).
                    if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
                    drCur = ((DataRowView)binDetail.Current).Row;
                    if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                    {
                        MessageBox.Show("绑定促销，不能直接修改");
                        return;
                    }
                    if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                    {
                        MessageBox.Show("不允许折扣，不能直接修改");
                        return;
                    }
                    if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                    {
                        MessageBox.Show("记次消费商品，不能修改单价");
                        return;
                    }

                    decimal tempdecimal = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);
                    decimal tempdecimal1 = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);


                    if (tempdecimal != 0)
                    {
                        // minpfj is compared with the ratio of new price to list price. For
                        // example, list 10.00, minpfj 0.8 and a new price of 7.50 give 0.75, which
                        // is rejected. A zero list price skips the check.
                        if (hvalue / tempdecimal < tempdecimal1)
                        {
                            MessageBox.Show("输入的折扣不能小于最低折扣");
                            return;
                        }


                    }
                    // The old actual price is logged before it is overwritten.
                    SysFunction.A_SetUserLog("mChangeDjBz", null, null, drCur, "单价" + CommFunc.ConvertDBNullToString(drCur["mFActualPrice"]) + "改成：" + hvalue.ToString());
                    // Only the actual price is set here; A_SetCaltRow(2) after the switch works
                    // out the discount and amounts from it.
                    drCur["mFActualPrice"] = hvalue;
                    break;
                case 3://改变金额
                    if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) return;
                    drCur = ((DataRowView)binDetail.Current).Row;
                    if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                    {
                        MessageBox.Show("绑定促销，不能直接修改");
                        return;
                    }
                    if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                    {
                        MessageBox.Show("不允许折扣，不能直接修改");
                        return;
                    }
                    if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                    {
                        MessageBox.Show("记次消费商品，不能修改单价");
                        return;
                    }

                    // Despite its name, this holds the list amount mFAmount, so the floor check
                    // compares the new amount with the undiscounted line total. For example, a
                    // list amount of 20.00, minpfj 0.5 and an input of 9.00 give 0.45, which is
                    // rejected.
                    decimal tempmFActualAmount = CommFunc.ConvertDBNullToDecimal(drCur["mFAmount"]);
                    decimal tempminpfj = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);
                    if (tempmFActualAmount != 0)
                    {
                        if (hvalue / tempmFActualAmount < tempminpfj)
                        {
                            MessageBox.Show("输入的折扣不能小于最低折扣");
                            return;
                        }


                    }

                    SysFunction.A_SetUserLog("mChangeDjBz", null, null, drCur, "金额" + CommFunc.ConvertDBNullToString(drCur["mFActualAmount"]) + "改成：" + hvalue.ToString());

                    SysFunction tempSyFunction = new SysFunction();

                    // The amount goes through GetRealAmountRow before it is stored;
                    // A_SetCaltRow(3) then derives unit price and discount from the stored amount.
                    drCur["mFActualAmount"] = tempSyFunction.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(hvalue));

                    break;
                case 4://改变折扣 

                    // The requested discount is passed to the permission check here, while the
                    // other cases pass 0.
                    if (!A_GetRsPos("mOnePr_Agio", true, hvalue, true, true)) return;

                    drCur = ((DataRowView)binDetail.Current).Row;
                    if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                    {
                        MessageBox.Show("绑定促销，不能直接修改");
                        return;
                    }
                    if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                    {
                        MessageBox.Show("不允许折扣，不能直接修改");
                        return;
                    }
                    if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                    {
                        MessageBox.Show("记次消费商品，不能修改单价");
                        return;
                    }

                    decimal mdecimal1 = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);
                    // A discount is compared directly with minpfj, as both are ratios of the list
                    // price.
                    if (hvalue < mdecimal1)
                    {
                        MessageBox.Show("输入的折扣不能小于最低折扣");
                        return;
                    }

                    SysFunction.A_SetUserLog("mChangeDjBz", null, null, drCur, "折扣" + CommFunc.ConvertDBNullToString(drCur["mFDiscount"]) + "改成：" + hvalue.ToString());

                    // Only the discount is stored; A_SetCaltRow(4) works out the actual price and
                    // amount from it.
                    drCur["mFDiscount"] = hvalue;
                    break;
            }
            // The edit is committed first because A_SetCaltRow reads the row again through
            // binDetail.Current.
            binDetail.EndEdit();
            A_SetCaltRow(hdatatype);
            // After a quantity change the gift-row fields are reloaded from the edited row and
            // AddGiftRow is called with true. drCur is always set on this path, because case 1
            // assigns it before any write.
            if (hdatatype == 1)
            {
                //更新赠品
                currentAddPrzdm = CommFunc.ConvertDBNullToInt32(drCur["mF_Przdm"]);
                currentAddPrzdmQty = CommFunc.ConvertDBNullToDecimal(drCur["mFQty"]);
                currentRowId = CommFunc.ConvertDBNullToInt64(drCur["rowId"]);
                AddGiftRow(currentAddPrzdmQty, currentAddPrzdm, currentRowId,true);
            }
        }

        /// <summary>
        /// Works out a row's price fields again from the one field that was just edited. hDataType
        /// uses the same codes as A_SetEditRow, and a positive promotionDiscount replaces the
        /// discount in cases 1 and 2. Any exception is shown in a message box and leaves whatever
        /// fields were already written.
        /// </summary>
        private void A_SetCaltRow(int hDataType, decimal promotionDiscount = 0)
        {
            try
            {
                int pType = 0;
                SysFunction tempSyFunction = new SysFunction();

                switch (hDataType)
                {
                    case 1://改变数量
                    case 2://改变单价//修改价格
                        DataRow drCur = ((DataRowView)binDetail.Current).Row;

                        decimal tempmFQty = CommFunc.ConvertDBNullToDecimal(drCur["mFQty"]);
                        decimal tempmFPrice = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);
                        decimal tempmFActualPrice = CommFunc.ConvertDBNullToDecimal(drCur["mFActualPrice"]);
                        decimal mReturnPrice = tempmFActualPrice;
                        // The row's promotion type is taken in as the starting value of the ref
                        // argument to GetSpPrice.
                        pType = CommFunc.ConvertDBNullToInt32(drCur["mFPromType"]);

                        // For a quantity change the special price is looked up for the new
                        // quantity, starting from the actual price already on the row, and its
                        // promotion type is stored.
                        if (hDataType == 1)
                        {
                            int przdm = Convert.ToInt32(drCur["mFItemID"]);
                            mReturnPrice = tempSyFunction.GetSpPrice(SysVar.iStockID, przdm, tempmFQty, tempmFPrice, tempmFActualPrice, ref pType);

                            drCur["mFActualPrice"] = mReturnPrice;
                            drCur["mFPromType"] = pType;
                            
                        }
                        // The discount is worked out again only for price changes: list 10.00 and
                        // actual 8.50 give 0.850. A quantity change keeps the existing discount,
                        // and a zero list price leaves it as 1.
                        decimal tempDiscount = 1;
                        if (tempmFPrice != 0)
                        {
                            if (hDataType != 1)
                            {
                                tempDiscount = Math.Round(mReturnPrice / tempmFPrice, 3);
                                drCur["mFDiscount"] = tempDiscount;
                           
                            }
                        }
                        if (promotionDiscount > 0)
                            drCur["mFDiscount"] = promotionDiscount;

                        // The unit price is rounded before the amounts are worked out. For
                        // example, 3.335 rounds away from zero to 3.34, so a quantity of 2 gives
                        // 6.68 before GetRealAmountRow.
                        mReturnPrice = Math.Round(mReturnPrice, 2, MidpointRounding.AwayFromZero);
                        drCur["mFActualAmount"] = System.Math.Round(tempSyFunction.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(tempmFQty * mReturnPrice)), 2, MidpointRounding.AwayFromZero);
                        drCur["mFAmount"] = System.Math.Round(tempmFQty * tempmFPrice, 2, MidpointRounding.AwayFromZero);
                        drCur["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drCur["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]);
                        drCur["mFReduceAmount"] = 0;
                        // The rounded price is written back so that the stored price agrees with
                        // the amounts.
                        drCur["mFActualPrice"] = mReturnPrice; //保留两位小数

                        break;
                    // For an amount change the unit price is the stored amount divided by
                    // quantity, without rounding. The discount is that price over list price,
                    // rounded to two places with decimal Math.Round's default to-even rule; for
                    // example, amount 10.00, quantity 3 and list 4.00 give 3.3333… and 0.83. A
                    // zero quantity leaves price and discount unchanged.
                    case 3://改变金额
                        drCur = ((DataRowView)binDetail.Current).Row;

                        tempmFQty = CommFunc.ConvertDBNullToDecimal(drCur["mFQty"]);
                        if (tempmFQty != 0)
                        {
                            decimal mFActualAmount = CommFunc.ConvertDBNullToDecimal((drCur["mFActualAmount"]));
                            drCur["mFActualPrice"] = mFActualAmount / tempmFQty; //金额变了必须重新计算单价，商场有这种需求，所以需改。

                            //处理折扣
                            decimal price = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);
                            if (price != 0)
                            {
                                drCur["mFDiscount"] = System.Math.Round((decimal)(mFActualAmount / tempmFQty / price), 2);
                            }
                        }

                        // The discount amount is updated even when the quantity is zero.
                        drCur["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drCur["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]);

                        break;
                    case 4://改变折扣 
                        // For a discount change the actual price is list price times discount,
                        // rounded to two places. The amount is that price times quantity, with no
                        // GetRealAmountRow step. For example, 9.99 × 0.85 = 8.4915 → 8.49;
                        // quantity 2 gives 16.98, and with mFAmount 19.98 the discount amount is
                        // 3.00.
                        drCur = ((DataRowView)binDetail.Current).Row;

                        tempmFQty = CommFunc.ConvertDBNullToDecimal(drCur["mFQty"]);
                        decimal tempdecimal2 = CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount"]); //折扣的改变，影响到(零售)折扣和单价
                        decimal tempdecimal3 = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);

                        drCur["mFActualPrice"] = tempdecimal3 * tempdecimal2;


                        decimal ddd1 = System.Math.Round(CommFunc.ConvertDBNullToDecimal(tempdecimal3 * tempdecimal2), 2, MidpointRounding.AwayFromZero);

                        drCur["mFActualPrice"] = ddd1;
                        drCur["mFActualAmount"] = ddd1 * tempmFQty;
                        drCur["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drCur["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]);
                        break;
                }
                // Commits the recalculated fields to the bound row.
                binDetail.EndEdit();
            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show("应用程序异常！" + err.Message, "系统消息");
            }
        }

        /// <summary>
        /// Gives every row of type 1 or 91 that allows discounting (mFDiscount2 of 1) the same
        /// discount, using the same price and amount rules as A_SetCaltRow(4), except that the
        /// amount also passes through GetRealAmountRow. For example, list 12.00, discount 0.9 and
        /// quantity 3 give price 10.80 and amount 32.40 before that step. The method itself does
        /// not call EndEdit.
        /// </summary>
        private void A_setDiscAll(decimal dDisc)
        {
            decimal dMinD = 0m;

            DataTable dtm = (DataTable)binDetail.DataSource;

            foreach (DataRow drCur in dtm.Rows)
            {
                // Rows of any other type, and rows with discounting not allowed, are left
                // unchanged.
                if ((CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) == 1)
                {
                    dMinD = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);
                    // A row is changed only when its minimum is at or below the new discount, as
                    // for a single row. Rows above it are skipped without a message.
                    if (dMinD <= dDisc)
                    {
                        drCur["mFDiscount"] = dDisc;
                        drCur["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]) * CommFunc.ConvertDBNullToDecimal(dDisc);
                        
                        decimal ddd1 = System.Math.Round(CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]) * CommFunc.ConvertDBNullToDecimal(dDisc), 2, MidpointRounding.AwayFromZero);
                        drCur["mFActualPrice"] = ddd1;

                        drCur["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(drCur["mFActualPrice"]) * CommFunc.ConvertDBNullToDecimal(drCur["mFQty"]);
                        SysFunction tempSyFunction = new SysFunction();
                        drCur["mFActualAmount"] = tempSyFunction.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]));
                        drCur["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(drCur["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]);
                        // A type 91 row that takes the order discount becomes type 1, which makes
                        // it open to single-row edits afterwards.
                        if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) == 91)
                            drCur["mFDataType"] = 1;
                    }

                }
            }
        }

        //处理按键
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            // While the change panel from a finished sale is showing, any key first starts a new
            // bill and is then handled as usual.
            if (pnlChange.Visible)      //是否找零
            {
                A_SetNewBill();
            }

            // KeyValue holds the standard Windows virtual-key codes, for example 13 Enter, 112–123
            // F1–F12, 106/107/111 the keypad operators and 187/191 the main-keyboard equals and
            // slash.
            switch (e.KeyValue)
            {
                case 13://回车键
                    A_SetEnterKey();
                    break;
                case 27://ESC键
                    btnExit_Click(null, null);           //退出
                    break;
                case 33://Page Up键 切换班次
                    A_setClassTo();
                    break;
                case 34://Page Down键
                    lblSeller_Click(null, null);         //转换员工
                    break;
                case 35://End键
                    btnAmount_Click(null, null);
                    break;
                case 36://Home键
                    btnPrice_Click(null, null);
                    break;
                case 38://上箭头
                    binDetail.MovePrevious();
                    break;
                case 40://下箭头
                    binDetail.MoveNext();
                    break;
                case 45://插键
                    btnOther_Click(null, null);
                    break;
                case 46://删除键
                    btnDel_Click(null, null);
                    break;
                case 106://乘号
                    btnQty_Click(null, null);
                    break;
                case 107://加号
                    SysPrint SP = new SysPrint();
                    SP.setPrinDataPos(txtBillNo.Text, false);           //打印销售清单
                    break;
                case 111://减键
                    btnDis_Click(null, null);            //折扣
                    break;
                case 191://斜杠（除号） 同减键。
                    btnDis_Click(null, null);            //折扣
                    break;
                case 112://F1键
                    // F1 and F3 share the same permission; a denied check returns before the
                    // suppression at the end of the method is set.
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_GetHelpFrm();
                    break;
                case 113://F2键
                    if (!A_GetRsPos("mField_09", true, 0, true, true)) return;
                    A_SetBackAll();                     //按小票退货
                    break;
                case 114://F3键
                    if (!A_GetRsPos("mReturnPrs", true, 0, true, true)) return;
                    A_SetBackOne();                     //退货
                    break;
                case 115://F4键
                    btnAmount_Gift_Click(null, null);
                    break;
                case 116://F5键
                    // An empty string is passed to the goods lookup.
                    A_GetGoods("");
                    break;
                case 117://F6键
                    btnCancel_Click(null, null);
                    break;
                case 118://F7键
                    btnVIP_Click(null, null);
                    break;
                case 119://F8键
                    if (!A_GetRsPos("mOpenMoneyBox", true, 0, true, true)) return;      //开钱箱
                    SysPrint SP1 = new SysPrint();
                    SP1.OpenCashbox();
                    break;
                case 120://F9键
                    // F9 calls A_SetBalance with 8.
                    A_SetBalance(8);                                                    //付款
                    break;
                case 121://F10键
                    frmDataExchange frm = new frmDataExchange();
                    frm.ShowDialog();
                    frm.Dispose();
                    break;
                case 122://F11键
                    A_SetDataHand();                    //暂存数据
                    break;
                case 123://F12键
                    A_GetDataHand();
                    break;
                case 187://等号 折扣汇总
                    btnDisAll_Click(null, null);
                    break;
            }
            // The multiply, plus, divide, slash and equals keys act as commands, so their
            // characters are kept out of the input box.
            e.SuppressKeyPress = e.KeyValue == 106 || e.KeyValue == 107 || e.KeyValue == 111 || e.KeyValue == 191 || e.KeyValue == 187;
        }

        /// <summary>
        /// Changes the shift: after the shift dialog returns OK, the user must log in again, and a
        /// failed or cancelled login closes the whole application. Permissions are then reloaded
        /// through BindRsPos.
        /// </summary>
        public void A_setClassTo()
        {
            frmSetClass frmseter = new frmSetClass();
            frmseter.Owner = this;
            // The dialog is given the current shift ID as text.
            frmseter.BindData(SysVar.iClassID.ToString());
            if (frmseter.ShowDialog() == DialogResult.OK)
            {
                frmLogin frmlogin = new frmLogin();
                if (frmlogin.ShowDialog() != DialogResult.OK)
                {
                    Application.Exit();
                    return;
                }
                // The login form is disposed only on the success path, because the failure path
                // has already returned.
                frmlogin.Dispose();

                BindRsPos();
            }
            frmseter.Dispose();
            // UserInit runs whether or not the shift was changed.
            UserInit();
        }

        /// <summary>
        /// iFlag 1–4 edit the current row like A_SetEditRow, 5 sets an order-wide discount, 6 is
        /// the note and 7 the member. When the goods list panel is hidden and iFlag is below 6, the
        /// value is taken straight from txtSendKey and no dialog opens; otherwise frmInputTxt
        /// collects it.
        /// </summary>
        private void A_ShowInputForm(string sText, int iFlag)//弹出输入页面(金额 数量 单价 折扣)
        {
            if (!pnlGoods_List.Visible && iFlag < 6)
            {
                decimal decNumber;
                // Input that is not a number shows sText as a prompt and leaves txtSendKey
                // unchanged.
                if (!decimal.TryParse(txtSendKey.Text, out decNumber))
                {
                    System.Windows.Forms.MessageBox.Show(sText);
                }
                else
                {
                    // Values above 999,999,999 are refused before any edit is tried.
                    if (decNumber > (decimal)999999999.00)
                    {
                        System.Windows.Forms.MessageBox.Show(this, "输入的数据超出可接受的范围!", "提示");
                    }
                    else
                    {
                        if (iFlag == 5)
                        {
                            // The order discount needs its own permission, checked with the
                            // requested value. A refusal returns before txtSendKey is cleared.
                            if (!A_GetRsPos("mOrderAgio", true, decNumber, true, true)) return;
                            A_setDiscAll(decNumber);
                        }
                        else
                        {

                            A_SetEditRow(iFlag, decNumber);
                        }

                        // The input is cleared after any in-range number, even when A_SetEditRow
                        // then refused the edit.
                        txtSendKey.Text = "";
                    }
                }
                return;
            }

            // Dialog path: reached when the goods list is visible or iFlag is 6 or more.
            SysFunction tempSyFunction = new SysFunction();
            frmInputTxt frm = new frmInputTxt();
            frm.lbFlag.Text = sText;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DataRow drCur = null;
                switch (iFlag)
                {
                    case 1://改变数量
                        // This path checks the permission and type 1 only; the bound-row,
                        // zero-quantity and decimal-place checks of A_SetEditRow are not run here.
                        if (!A_GetRsPos("mChanegelsj", true, 0, true, true)) { return; }

                        drCur = ((DataRowView)binDetail.Current).Row;
                        if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                        {
                            MessageBox.Show("打包促销，不能直接修改");
                            return;
                        }
                        // The row is passed to GetPriceRecover before the new quantity is written;
                        // A_SetCaltRow(1) then looks up the special price for that quantity.
                        tempSyFunction.GetPriceRecover(drCur);
                        drCur["mFQty"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);

                        A_SetCaltRow(1);


                        break;
                    case 2://改变单价
                        if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) { return; }

                        drCur = ((DataRowView)binDetail.Current).Row;
                        if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                        {
                            MessageBox.Show("打包促销，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价");
                            return;
                        }
                        decimal tempdecimal = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);
                        decimal tempdecimal1p = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        decimal tempdecimal1 = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);


                        if (tempdecimal != 0)
                        {
                            // Same floor as in A_SetEditRow: the ratio of new price to list price
                            // may not be below minpfj.
                            if (tempdecimal1p / tempdecimal < tempdecimal1)
                            {
                                MessageBox.Show("输入的折扣不能小于最底折扣!");
                                return;
                            }


                        }
                        SysFunction.A_SetUserLog("mChangeDjBz", null, null, drCur, "单价" + CommFunc.ConvertDBNullToString(drCur["mFActualPrice"]) + "改成：" + frm.txtSendKey.Text);
                        // The dialog text is stored as the actual price, and A_SetCaltRow(2) then
                        // works out the discount and amounts from it.
                        drCur["mFActualPrice"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        A_SetCaltRow(2);


                        break;
                    case 3://改变金额
                        if (!A_GetRsPos("mChangeDjBz", true, 0, true, true)) { return; }
                        drCur = ((DataRowView)binDetail.Current).Row;
                        if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                        {
                            MessageBox.Show("打包促销，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价");
                            return;
                        }
                        decimal tempdecimal2 = CommFunc.ConvertDBNullToDecimal(drCur["mFPrice"]);
                        // The amount is turned into a unit price by dividing by the row's
                        // quantity, so that the same floor check as for price applies. A row of
                        // zero quantity has no unit price, so the check is skipped as in A_SetCaltRow(3).
                        decimal tempQty = CommFunc.ConvertDBNullToDecimal(drCur["mFQty"]);
                        decimal tempdecimal3 = tempQty == 0 ? 0 : CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text) / tempQty;
                        decimal tempdecimal4 = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);

                        if (tempdecimal2 != 0 && tempQty != 0)
                        {
                            if (tempdecimal3 / tempdecimal2 < tempdecimal4)
                            {
                                MessageBox.Show("输入的折扣不能小于最底折扣!");
                                return;
                            }
                        }

                        SysFunction.A_SetUserLog("mChangeDjBz", null, null, drCur, "金额" + CommFunc.ConvertDBNullToString(drCur["mFActualAmount"]) + "改成：" + frm.txtSendKey.Text);

                        // The typed amount is stored, then replaced by its GetRealAmountRow
                        // result, before A_SetCaltRow(3) derives unit price and discount from it.
                        drCur["mFActualAmount"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        drCur["mFActualAmount"] = tempSyFunction.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(drCur["mFActualAmount"]));   //20160321改由汇率转换
                        A_SetCaltRow(3);

                        break;
                    case 4://改变折扣

                        decimal ddd = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        // The discount permission is checked with the typed value, before any of
                        // the row's own restrictions.
                        if (!A_GetRsPos("mOnePr_Agio", true, ddd, true, true)) return;

                        drCur = ((DataRowView)binDetail.Current).Row;
                        if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                        {
                            MessageBox.Show("打包促销，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价");
                            return;
                        }
                        decimal tempdecimal5 = CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]);
                        decimal tempdecimal6 = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        if (tempdecimal6 < tempdecimal5)
                        {
                            MessageBox.Show("输入的折扣不能小于最底折扣!");
                            return;
                        }

                        SysFunction.A_SetUserLog("mOnePr_Agio", null, null, drCur, "折扣" + CommFunc.ConvertDBNullToString(drCur["mFDiscount"]) + "改成：" + frm.txtSendKey.Text);

                        drCur["mFDiscount"] = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        // A_SetCaltRow(4) turns the stored discount into a rounded actual price
                        // and amount.
                        A_SetCaltRow(4);

                        break;
                    case 5://改整单折扣
                        decimal ddc = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);
                        // The order discount permission is checked with the typed value before the
                        // current row is looked at.
                        if (!A_GetRsPos("mOrderAgio", true, ddc, true, true)) return;

                        decimal tempzheKou = CommFunc.ConvertDBNullToDecimal(frm.txtSendKey.Text);

                        drCur = ((DataRowView)binDetail.Current).Row;
                        // The current row must pass the same type, discount-flag and
                        // count-consumption checks, even though the discount is then applied to
                        // other rows as well.
                        if (CommFunc.ConvertDBNullToInt32(drCur["mFDataType"]) != 1)
                        {
                            MessageBox.Show("打包促销，不能直接修改");
                            return;
                        }

                        if (CommFunc.ConvertDBNullToDecimal(drCur["mFDiscount2"]) != 1)
                        {
                            MessageBox.Show("不允许折扣，不能直接修改");
                            return;
                        }
                        if (CommFunc.ConvertDBNullToDecimal(drCur["Fcompagesflag"]) == 3)
                        {
                            MessageBox.Show("记次消费商品，不能修改单价");
                            return;
                        }

                        SysFunction.A_SetUserLog("mOrderAgio", null, null, drCur, "整单折扣" + CommFunc.ConvertDBNullToString(drCur["mFDiscount"]) + "改成：" + CommFunc.ConvertDBNullToString(tempzheKou));

                        // The current row is changed and logged first, and then the same discount
                        // is applied across the order by A_setDiscAll, which also skips the current
                        // row when its minimum is above the discount.
                        if (CommFunc.ConvertDBNullToDecimal(drCur["minpfj"]) <= tempzheKou) drCur["mFDiscount"] = tempzheKou;
                        A_setDiscAll(tempzheKou);
                        break;
                    case 6://改备注
                        break;
                }
                // Commits the row edits made by whichever case completed.
                binDetail.EndEdit();
            }
            else
            {
                // Cancelling the member dialog while a card number is set offers to drop the
                // member and restore data through A_SetRecoverData.
                if (iFlag == 7)     //会员
                {
                    if (txtCardNo.Text != "")
                    {
                        if (MessageBox.Show("要取消会员选择吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            A_SetRecoverData();
                        }
                    }
                }
            }
            // The dialog is disposed after both the OK and the cancel paths.
            frm.Dispose();
        }
    }
}
