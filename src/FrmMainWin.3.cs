/*
 * Manages member, salesperson, payment and row-deletion actions for the sales bill. The header row
 * comes from binMaster.Current and the line rows from the DataTable behind binDetail, and every
 * method reads and writes these two shared tables directly. The member routines reprice the
 * eligible lines from list price, special price, member price and the minimum-discount floor, then
 * recompute each line's amounts. A_SetBalance checks the lines, adds gift rows, and opens
 * frmSetBalance on those same tables. On cancel it restores a snapshot of the lines. The delete
 * and return routines remove or sign-flip rows, and they follow the rowId/sourceRowId and
 * mFDis_Count links to the rows that belong together.
 */
using BaseLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Management;
using System.Linq;
using System.Windows.Forms;
using ControlLib;
using Yitter.IdGenerator;

namespace POS
{
	public partial class frmMainWin : BaseForm
	{
		/// <summary>
		/// Looks up the member by internal id, writes the id and card details to the header and the
		/// display fields, then reprices the eligible lines. It keeps the better of the special
		/// price and the member price, holds the resulting discount at or above the row's minpfj
		/// floor, and recomputes the line amounts. If no member is found, it only shows a message
		/// and leaves the bill unchanged.
		/// </summary>
		private void A_GetVipData(int sCardID)
		{
			int fPromType = 0;
			decimal fDiscount = 1m;
			string strSql = "select * from VIP_UserInfo where VIP_InterID = " + sCardID.ToString();
			DataTable dt = DataHelperLocal.GetDataTable(strSql);
			if (dt.Rows.Count > 0)
			{
				// When several rows match, only the first one is used.
				DataRow dr = dt.Rows[0];
				DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
				fDiscount = CommFunc.ConvertDBNullToDecimal(dr["VIPagio"]);
				// The member id must be written here before the loop, because the loop reads it
				// back from the header as the id passed to GetVipPrice.
				drMaster["mVIP_ID"] = dr["VIP_InterID"];
				this.lblVIP.Text = "会  员:" + dr["UserName"].ToString();
				this.txtVipName.Text = dr["UserName"].ToString();
				this.txtSpareFs.Text = dr["mSpareFs"].ToString();
				this.txtCardNo.Text = dr["CardNo"].ToString();
				this.txtCardNo.Tag = (object)sCardID;
				DataTable dtGoodsList = (DataTable)this.binDetail.DataSource;
				foreach (DataRow drGoods in dtGoodsList.Rows)
				{
					// Only rows with data type 1 or 91 whose mFDiscount2 equals 1 are repriced;
					// every other row keeps its prices and amounts.
					if ((CommFunc.ConvertDBNullToInt32(drGoods["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(drGoods["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(drGoods["mFDiscount2"]) == 1)
					{
						// This is only a provisional discount; it is overwritten from the final
						// price below whenever mFPrice is non-zero.
						drGoods["mFDiscount"] = (object)fDiscount;
						int mFItemID = Convert.ToInt32(drGoods["mFItemID"]);
						decimal mFQty = CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
						decimal mFPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]);
						decimal mFActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
						fPromType = CommFunc.ConvertDBNullToInt32(drGoods["mFPromType"]);
						SysFunction smSysFun = new SysFunction();
						// The special-price lookup runs when SysVar.mFScaleSpPrice is 1 or the
						// row's FPriceMode is 0, and it may update fPromType through the ref
						// argument.
						if (SysVar.mFScaleSpPrice == 1 || CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 0)
						{
							drGoods["mFActualPrice"] = (object)smSysFun.GetSpPrice(SysVar.iStockID, mFItemID, mFQty, mFPrice, mFActualPrice, ref fPromType);
						}
						if (SysVar.mFScaleVipPrice == 1 || CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 0)
						{
							int iEmpID = CommFunc.ConvertDBNullToInt32(drMaster["mVIP_ID"]);
							decimal vipPrice = smSysFun.GetVipPrice(iEmpID, mFItemID, mFPrice, ref fPromType);
							// The member price is taken only when it is positive and lower than
							// the current actual price. For example, an actual price of 9 and a
							// member price of 8.5 gives 8.5, while a member price of 0 is ignored.
							if (vipPrice < CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]) && vipPrice > 0)
							{
								drGoods["mFActualPrice"] = (object)vipPrice;
							}
						}
						if (CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]) != 0)
						{
							// The discount is the actual price divided by the list price, rounded
							// to two places. For example, 7.5 / 10 gives 0.75.
							drGoods["mFDiscount"] = (object)Math.Round(CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]) / CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]), 2);
							//折扣最低不能小于商品分类的最低打折
							fDiscount = CommFunc.ConvertDBNullToDecimal(drGoods["mFDiscount"]);
							decimal mMinZkBl = CommFunc.ConvertDBNullToDecimal(drGoods["minpfj"]);
							// A discount below the row's minpfj is raised to the floor, and the
							// price is rebuilt from it. For example, a discount of 0.75 with a
							// floor of 0.8 on a list price of 10 becomes discount 0.8 and price 8.
							if (fDiscount < mMinZkBl)
							{
								drGoods["mFDiscount"] = (object)mMinZkBl;
								drGoods["mFActualPrice"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]) * mMinZkBl);
							}
						}
						decimal calcActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
						// mFAmount is quantity times list price, and mFDisAmount is that figure
						// minus the actual amount. For example, qty 2 at list 10 with an actual
						// amount of 16 gives 20 and 4.
						drGoods["mFActualAmount"] = (object)smSysFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(mFQty * calcActualPrice));
						drGoods["mFAmount"] = (object)(mFQty * mFPrice);
						drGoods["mFDisAmount"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]));
						drGoods["mFReduceAmount"] = (object)0;
						// A row of type 91 becomes type 1 once it has been repriced.
						if (CommFunc.ConvertDBNullToInt32(drGoods["mFDataType"]) == 91) drGoods["mFDataType"] = 1;
					}
				}
			}
			else
			{
				MessageBox.Show((IWin32Window)this, "没此会员卡号,请检查!", "提示");
			}
		}
		/// <summary>
		/// Detaches the member from the bill and reprices the same set of eligible lines without
		/// member pricing. Rows with FPriceMode 0 go back to list price first. The special-price
		/// lookup then runs from list price, and the minpfj floor is applied again.
		/// </summary>
		private void A_GetVipDataUn()
		{
			decimal fDiscount = 1;
			int fPromType = 0;
			DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
			drMaster["mVIP_ID"] = 0;
			this.lblVIP.Text = "会  员:";
			this.txtCardNo.Text = "";
			// Here the card Tag is set to the string "0", while A_GetVipData stores the int id.
			this.txtCardNo.Tag = (object)"0";
			//取消会员价
			DataTable dtGoodsList = (DataTable)this.binDetail.DataSource;
			foreach (DataRow drGoods in dtGoodsList.Rows)
			{
				if ((CommFunc.ConvertDBNullToInt32(drGoods["mFDataType"]) == 1 || CommFunc.ConvertDBNullToInt32(drGoods["mFDataType"]) == 91) && CommFunc.ConvertDBNullToDecimal(drGoods["mFDiscount2"]) == 1)
				{
					drGoods["mFDiscount"] = (object)fDiscount;
					int mFItemID = Convert.ToInt32(drGoods["mFItemID"]);
					decimal mFQty = CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
					decimal mFPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]);
					decimal mFActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
					fPromType = CommFunc.ConvertDBNullToInt32(drGoods["mFPromType"]);
					SysFunction smSysFun = new SysFunction();
					if (CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 0)
					{
						// For FPriceMode 0 the actual price is reset to list price, so any earlier
						// member price is dropped before the special-price lookup.
						drGoods["mFActualPrice"] = (object)mFPrice;
					}
					if (SysVar.mFScaleSpPrice == 1 || CommFunc.ConvertDBNullToInt32(drGoods["FPriceMode"]) == 0)
					{
						// mFPrice is passed as the starting actual price, so the previous actual
						// price does not feed the lookup. The promotion type returned by ref is
						// written back to the row.
						drGoods["mFActualPrice"] = (object)smSysFun.GetSpPrice(SysVar.iStockID, mFItemID, mFQty, mFPrice, mFPrice, ref fPromType);
						drGoods["mFPromType"] = (object)fPromType;
					}
					if (CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]) != 0)
					{
						drGoods["mFDiscount"] = (object)Math.Round(CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]) / CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]), 2);
						//折扣最低不能小于商品分类的最低打折
						fDiscount = CommFunc.ConvertDBNullToDecimal(drGoods["mFDiscount"]);
						decimal vMinZkBl = CommFunc.ConvertDBNullToDecimal(drGoods["mFDiscount"]);
						decimal mMinZkBl = CommFunc.ConvertDBNullToDecimal(drGoods["minpfj"]);
						// vMinZkBl equals the discount just rounded, so the same minimum-discount
						// floor as in A_GetVipData applies.
						if (vMinZkBl < mMinZkBl)
						{
							drGoods["mFDiscount"] = (object)mMinZkBl;
							drGoods["mFActualPrice"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]) * mMinZkBl);
						}
					}
					decimal calcActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
					drGoods["mFActualAmount"] = (object)smSysFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(mFQty * calcActualPrice));
					drGoods["mFAmount"] = (object)(mFQty * mFPrice);
					drGoods["mFDisAmount"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]));
					drGoods["mFReduceAmount"] = (object)0;
					if (CommFunc.ConvertDBNullToInt32(drGoods["mFDataType"]) == 91) drGoods["mFDataType"] = 1;
				}
			}
		}
		/// <summary>
		/// Applies a member object to the header and display fields, then reprices every line
		/// through GetPromotionPriceByConditon, whatever its data type. If member is null, only the
		/// line repricing happens. Amounts are rounded to two places away from zero.
		/// </summary>
		private void A_GetMemberData(Model.CoreCmsUser member)
		{
			int fPromType = 0;
			decimal fDiscount = 1;
			DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
			// With a null member the header and display fields are left as they are, but the lines
			// below are still repriced.
			if (member != null)
			{
				drMaster["mVIP_ID"] = member.id;
				drMaster["mobile"] = member.mobile;
				drMaster["vipName"] = member.nickName;
				this.lblVIP.Text = "会  员:" + member.mobile;
				this.txtVipName.Text = member.nickName;
				this.txtSpareFs.Text = member.point.ToString();
				this.txtCardNo.Text = member.mobile;
				// The card Tag holds the member grade here, not an id.
				this.txtCardNo.Tag = member.grade;
				this.lbpoint.Text = "积分余额(门店):" + member.point.ToString();
			}
			DataTable dtGoodsList = (DataTable)this.binDetail.DataSource;
			foreach (DataRow drGoods in dtGoodsList.Rows)
			{
				//不用判断商品类型
				int mFItemID = Convert.ToInt32(drGoods["mFItemID"]);
				decimal mFQty = CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
				decimal mFPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]);
				decimal mFActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
				if (SysVar.member == null) mFActualPrice = mFPrice;//如果只是计算折扣值的则默认为指导价进行计算运算
				// Lines whose working price is 0 are skipped entirely, so their price, discount
				// and amounts stay as they were.
				if (mFActualPrice == 0m) { continue; }

				fPromType = CommFunc.ConvertDBNullToInt32(drGoods["mFPromType"]);
				SysFunction smSysFun = new SysFunction();
                int fItemID = Convert.ToInt32(drGoods["mFItemID"]);
                int iPrzdm = Convert.ToInt32(drGoods["mF_Przdm"]);
                int fPromNo = 0;
                decimal fDelValue = 0;
                string fRemark = "";
                // Of the ref outputs, only fDelValue is read afterwards, where it becomes the row
                // discount.
                decimal vipPrice = smSysFun.GetPromotionPriceByConditon(SysVar.iStockID, fItemID, mFQty, mFPrice, 
                   mFActualPrice, iPrzdm, ref fPromType, ref fDelValue, ref fPromNo, ref fRemark);
                //价格比原价高的免折处理直接不处理，正常计算原价即可
				if (SysVar.member != null)
				{
					// When SysVar.member is set, a promotion price above the working price leaves
					// the row unchanged. Without a member, the result is written even if it is
					// higher, because the base was the list price.
					if (vipPrice > mFActualPrice) continue;
				}
				drGoods["mFActualPrice"] = (object)vipPrice;
				if (CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]) != 0)
				{
					//计算折扣取计算函数中最底下的真实的折扣值
					if (fDelValue > 0) drGoods["mFDiscount"] = fDelValue;
				}
				decimal calcActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
				// Rounding is away from zero at two places. For example, qty 3 at list 3.335 gives
				// 10.005, which rounds to 10.01 for mFAmount.
				drGoods["mFActualAmount"] = (object)Math.Round(smSysFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(mFQty * calcActualPrice)), 2, MidpointRounding.AwayFromZero);
				drGoods["mFAmount"] = (object)Math.Round(mFQty * mFPrice, 2, MidpointRounding.AwayFromZero);
				drGoods["mFDisAmount"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]));
				drGoods["mFReduceAmount"] = (object)0;
			}
		}
		/// <summary>
		/// Clears every member field on the header and the display, then reprices all lines through
		/// GetPromotionPriceByConditon. Unlike A_GetMemberData, it writes the returned price even
		/// when it is higher than the working price.
		/// </summary>
		private void A_CancelMemberData(Model.CoreCmsUser member)
		{
			int fPromType = 0;
			decimal fDiscount = 1;
			DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
			drMaster["mVIP_ID"] = 0;
			drMaster["mobile"] = "";
			drMaster["vipName"] = "";
			this.lblVIP.Text = "会  员:";
			this.txtVipName.Text = "";
			this.txtSpareFs.Text = "";
			this.txtCardNo.Text = "";
			this.txtCardNo.Tag = "";
			this.lbpoint.Text = "";
			//取消会员价
			DataTable dtGoodsList = (DataTable)this.binDetail.DataSource;
			foreach (DataRow drGoods in dtGoodsList.Rows)
			{
				{
					// The discount is reset to 1 before the zero-price check, so even the skipped
					// zero-price lines end up with discount 1.
					drGoods["mFDiscount"] = (object)fDiscount;
					//不管商品类型
					int mFItemID = Convert.ToInt32(drGoods["mFItemID"]);
					decimal mFQty = CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
					decimal mFPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]);
					decimal mFActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
					if (SysVar.member == null) mFActualPrice = mFPrice;//如果只是计算折扣值的则默认为指导价进行计算运算
					if (mFActualPrice == 0m) { continue; }
					fPromType = CommFunc.ConvertDBNullToInt32(drGoods["mFPromType"]);
					SysFunction smSysFun = new SysFunction();
                    int fItemID = Convert.ToInt32(drGoods["mFItemID"]);
                    int iPrzdm = Convert.ToInt32(drGoods["mF_Przdm"]);
                    int fPromNo = 0;
                    decimal fDelValue = 0;
                    string fRemark = "";
                    decimal vipPrice = smSysFun.GetPromotionPriceByConditon(SysVar.iStockID, fItemID, mFQty, mFPrice,
                        mFActualPrice, iPrzdm, ref fPromType, ref fDelValue, ref fPromNo, ref fRemark);
                    // The result is written without comparing it to the working price.
                    drGoods["mFActualPrice"] = (object)vipPrice;
					if (CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]) != 0)
					{
						if (fDelValue > 0) drGoods["mFDiscount"] = fDelValue;
					}
					decimal calcActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
					drGoods["mFActualAmount"] = (object)Math.Round(smSysFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(mFQty * calcActualPrice)), 2, MidpointRounding.AwayFromZero);
					drGoods["mFAmount"] = (object)Math.Round(mFQty * mFPrice, 2, MidpointRounding.AwayFromZero);
					drGoods["mFDisAmount"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]));
					drGoods["mFReduceAmount"] = (object)0;
				}
			}
		}
		/// <summary>
		/// Resets the bill to no member and no salesperson-visible member data, then reapplies the
		/// special-price lookup to every line, whatever its type. The promotion type it returns is
		/// stored, and the amounts are recomputed.
		/// </summary>
		private void A_SetRecoverData()
		{
			decimal fDiscount = 1;
			int fPromType = 0;
			DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
			drMaster["mVIP_ID"] = 0;
			this.lblVIP.Text = "会  员:";
			this.txtCardNo.Text = "";
			this.txtCardNo.Tag = 0;
			this.txtVipName.Text = "";
			this.txtSpareFs.Text = "";
			this.lbpoint.Text = "";
			DataTable dtGoodsList = (DataTable)this.binDetail.DataSource;
			foreach (DataRow drGoods in dtGoodsList.Rows)
			{
				drGoods["mFDiscount"] = (object)fDiscount;
				int mFItemID = Convert.ToInt32(drGoods["mFItemID"]);
				decimal mFQty = CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
				decimal mFPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]);
				decimal mFActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
				fPromType = CommFunc.ConvertDBNullToInt32(drGoods["mFPromType"]);
				SysFunction smSysFun = new SysFunction();
				// The current actual price, not the list price, is passed as the starting value
				// for the lookup.
				drGoods["mFActualPrice"] = (object)smSysFun.GetSpPrice(SysVar.iStockID, mFItemID, mFQty, mFPrice, mFActualPrice, ref fPromType);
				drGoods["mFPromType"] = (object)fPromType;
				decimal calcActualPrice = drGoods["mFActualPrice"] == DBNull.Value ? 0 : CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
				drGoods["mFActualAmount"] = (object)smSysFun.GetRealAmountRow(CommFunc.ConvertDBNullToDecimal(mFQty * calcActualPrice));
				// mFDisAmount is the list amount minus the actual amount.
				drGoods["mFDisAmount"] = (object)(mFQty * mFPrice - CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]));
				// mFAmount is written after mFDisAmount, which is why mFDisAmount computes qty
				// times price directly instead of reading the column back.
				drGoods["mFAmount"] = (object)(mFQty * mFPrice);
				drGoods["mFReduceAmount"] = (object)0;
			}
		}
		/// <summary>
		/// Resolves a salesperson for the header. A FItemFlag of 0 matches the emzdm code column,
		/// and 1 matches the numeric EmID; both also require emisuse = 1.
		/// </summary>
		private void A_GetEmployee(string sEmpID, int FItemFlag)
		{
			DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
			// The salesperson is cleared first, so an empty id or a failed lookup leaves mywyID at
			// 0 and the label blank.
			drMaster["mywyID"] = (object)0;
			this.lblSeller.Text = "营业员:";
			if (sEmpID == "") return;
			string strSql = "select * from Employee";
			// Single quotes in the code are doubled before being placed inside the quoted SQL
			// literal.
			if (FItemFlag == 0) strSql = strSql + " where emisuse = 1 and emzdm = '" + (sEmpID ?? "").Replace("'", "''") + "'";
			if (FItemFlag == 1)
			{
				int iEmID;
				// If the text does not parse as a number, iEmID stays 0, and the query looks for
				// EmID = 0.
				int.TryParse(sEmpID, out iEmID);
				strSql = strSql + " where emisuse = 1 and EmID = " + iEmID.ToString();
			}
			// A FItemFlag other than 0 or 1 adds no filter, so the first row of the whole Employee
			// table is taken.
			DataTable dt = DataHelperLocal.GetDataTable(strSql);
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				drMaster["mywyID"] = (object)dr["EmID"];
				this.lblSeller.Text = "营业员:" + dr["emmc"].ToString();
			}
			else
			{
				MessageBox.Show((IWin32Window)this, "没此营业员,请检查!", "提示");
			}
		}
		private void btnQty_Click(object sender, EventArgs e)
		{
			// The second argument selects the input mode passed to A_ShowInputForm: 1 here, 4 for
			// discount and 2 for price.
			this.A_ShowInputForm("请输入数量", 1);
		}
		private void btnDis_Click(object sender, EventArgs e)
		{
			// A CanGoodsDiscount value of 0 blocks line discounts; any other value opens the input
			// form.
			if (SysVar.userRights.CanGoodsDiscount == 0)
			{
				MessageBox.Show("不允许单品打折!");
			}
			else this.A_ShowInputForm("请输入折扣", 4);
		}
		private void btnPrice_Click(object sender, EventArgs e)
		{
			if (SysVar.userRights.CanEditPosPrice == 0)
			{
				MessageBox.Show("不允许修改单价!");
			}
			else this.A_ShowInputForm("请输入价格", 2);
		}
		private void btnBalance_Click(object sender, EventArgs e)
		{
			// Pay type 0 is forwarded unchanged to frmSetBalance.
			this.A_SetBalance(0);
		}

		/// <summary>
		/// Settles the bill. It checks the terminal and salesperson settings and validates every
		/// line. It then adds promotion and bundle gift rows to the detail table and opens
		/// frmSetBalance on the shared header and detail tables. On OK it computes change, clears
		/// the current member and prints; otherwise it puts the detail rows back as they were
		/// before the gifts were added.
		/// </summary>
		private void A_SetBalance(int mPayType)
		{
            // While the change panel is showing, the same action starts a new bill instead of
            // settling again.
            if (this.pnlChange.Visible)
            {
                this.A_SetNewBill();
            }
            else
            {
                if (SysVar.iClientPosID == 0)
                {
                    MessageBox.Show("没有设置本机机台号，不能结帐！");
                    return;
                }
                DataRow drMaster = ((DataRowView)this.binMaster.Current).Row;
                // When SysVar.iSelEmpType is 1, a salesperson is required. The selector is opened,
                // and the header is checked again after it closes.
                if (SysVar.iSelEmpType == 1 && CommFunc.ConvertDBNullToInt32(drMaster["mywyID"]) == 0)
                {
                    lblSeller_Click(null, null);
                    if (CommFunc.ConvertDBNullToInt32(drMaster["mywyID"]) == 0)
                    {
                        MessageBox.Show("没有选择营业员，不能结帐！");
                        return;
                    }
                }
                int iRow = 1;
                int iDec = SysVar.iDcPointQty;//数量精度
                // A quantity precision of 0 or less falls back to 6 places.
                if (iDec <= 0) iDec = 6;
                DataTable dt = (DataTable)this.binDetail.DataSource;
                int vipIDData;
                DataTable dtData;
                SysLargessMade slm;
                frmSetBalance f;
                foreach (DataRow dr in dt.Rows)
                {
                    if (SysFunction.ConvertToDecimal(dr["mFDiscount"]) < 0)
                    {
                        MessageBox.Show(this, "第[" + iRow.ToString() + "]行的折扣不能小于0!", "错误:");
                        return;
                    }
                    // The quantity is rounded to the precision before the zero test. For example,
                    // 0.0000004 at 6 places rounds to 0 and is rejected.
                    if (Math.Round(SysFunction.ConvertToDecimal(dr["mFQty"]), iDec) == 0)
                    {
                        MessageBox.Show(this, "第[" + iRow.ToString() + "]行的数量不能为0!", "错误:");
                        return;
                    }
                    // A positive quantity must not sit on a row with a negative mFPOSType, and a
                    // negative quantity must not sit on a row with a positive one.
                    if (SysFunction.ConvertToDecimal(dr["mFQty"]) > 0 && SysFunction.ConvertToInt(dr["mFPOSType"]) < 0)
                    {
                        MessageBox.Show(this, "第[" + iRow.ToString() + "]行为退货，数量不能大于0!", "错误:");
                        return;
                    }
                    if (SysFunction.ConvertToDecimal(dr["mFQty"]) < 0 && SysFunction.ConvertToInt(dr["mFPOSType"]) > 0)
                    {
                        MessageBox.Show(this, "第[" + iRow.ToString() + "]行为销售数量，数量不能小于0!", "错误:");
                        return;
                    }
                    iRow++;
                }
                // An empty bill passes the loop without error and stops here, before any gift
                // handling.
                if (dt.Rows.Count == 0)
                {
                    return;
                }
                vipIDData = CommFunc.ConvertDBNullToInt32(drMaster["mVIP_ID"]);
                //根据商品集合获取促销赠品
                dtData = (DataTable)this.binDetail.DataSource;
                // This snapshot, taken before any gift row is added, is what the cancel path
                // merges back.
                DataTable dtBefore = dtData.Copy();
                slm = new SysLargessMade();
                slm.SetLargessSomeFor(dtData);
                slm.SetLargessSome(dtData, vipIDData, CommFunc.ConvertDBNullToDecimal(drMaster["pAmount"]));
                //设置搭赠
                if (SysVar.iFSelLgType == 1)
                {
                    this.A_SetLargess(false, false);
                }
                else
                {
                    if (SysVar.iFSelLgType == 2)
                    {
                        slm.SetLargessSome1(dtData, vipIDData, CommFunc.ConvertDBNullToDecimal(drMaster["pAmount"]));
                    }
                }
                //取最终赠品
                slm.GetLargessSome4(dtData);
                slm.SetLargessPack(dtData, CommFunc.ConvertDBNullToInt32(drMaster["FBatchID"]));
                // The dialog receives the same DataTable instances, so any change it makes lands
                // directly on this form's bill.
                f = new frmSetBalance(vipIDData, mPayType);
                f.dtMaster = (DataTable)this.binMaster.DataSource;
                f.dtSlaver = (DataTable)this.binDetail.DataSource;
                f.txtCardNo.Text = txtCardNo.Text;
                f.txtCardNo.Tag = txtCardNo.Tag;

                f.Owner = this;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    this.A_CalChange();
                    SysVar.member = null;
                    SysPrint ssp = new SysPrint();
                    if (SysVar.iPrinMode == 0)
                    {
                        // Receipts print only when iPrinMode is 0, once per iFBillPrintPcs; a
                        // count of 0 prints nothing.
                        for (int i = 0; i < SysVar.iFBillPrintPcs; i++)
                        {
                            ssp.setPrinDataPos(this.txtBillNo.Text, f.isOpenCashBox);
                        }
                    }
                    this.A_SetMemberCustDisp(false, 1);
                }
                else
                {
                    // On cancel the gift rows are undone, and the table is then cleared and
                    // refilled from the snapshot.
                    slm.SetLargessSomeUn(dtData);
                    dtData.Clear();
                    dtData.Merge(dtBefore);
                }
                f.Dispose();
            }
        }
        private void btnGoods_Click(object sender, EventArgs e)
        {
            // The current list visibility is passed in, so each click switches between the picture
            // list and the scan view.
            A_SetGoodsSel(pnlGoods_List.Visible);
        }

        /// <summary>
        /// Shows the picture list when hType is false and the scan view when it is true. The shared
        /// txtSendKey input is moved into whichever panel is now visible, and focus is given to it.
        /// </summary>
        private void A_SetGoodsSel(bool hType)
        {
            this.pnlGoods_List.Visible = !hType;
            this.pnlGoods_Scan.Visible = !pnlGoods_List.Visible;
            pnlData_FooterS.Visible = false;//头像列表
            if (pnlGoods_Scan.Visible)
            {
                if (SysVar.sSysStyle == 2) pnlData_FooterL.Visible = true;//底部常关闭开启
                // Adding the control to another panel's Controls moves it away from its previous
                // parent, so one input box serves both views.
                pnlGoods_Scan_Keyb.Controls.Add(this.txtSendKey);
                this.txtSendKey.Top = 5;
                this.txtSendKey.Left = 2;
                this.txtSendKey.Width = 328;
                this.txtSendKey.Visible = true;
                txtSendKey.BringToFront();
                txtSendKey.Focus();
                this.pnlGoods.Width = this.pnlGoods_Scan.Width;
                btnGoods.ButtonText = "图形";
            }
            else
            {
                if (SysVar.sSysStyle == 2) pnlData_FooterL.Visible = false;//底部常关闭开启
                pnlData_FooterS.Visible = true;//头像列表
                pnlData_FooterS.Controls.Add(this.txtSendKey);
                this.txtSendKey.Left = this.lbl_input1.Width + 2;
                this.txtSendKey.Top = 5;
                this.txtSendKey.Width = 328;
                this.txtSendKey.Visible = true;
                txtSendKey.BringToFront();
                txtSendKey.Focus();
                this.pnlGoods.Width = 520;
                btnGoods.ButtonText = "扫描";
                // Goods types are rebound each time the picture list is shown.
                BindGoodsType();//需要绑定
            }
        }
        /// <summary>
        /// Deletes the current line after the A_GetRsPos check. Rows tied to it through
        /// rowId/sourceRowId are offered for removal too. A bundle line (data type 93) removes
        /// every row sharing its mFDis_Count. The rows are then renumbered and the grid selection
        /// is moved to a nearby row.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (binDetail.Current == null) { return; }
            if (!A_GetRsPos("mDeleteARow", true, 0, true))
                return;
            
            DataRow currdr = ((DataRowView)binDetail.Current).Row;
            long rowId = CommFunc.ConvertDBNullToInt64(currdr["rowId"]);
            long sourceId = CommFunc.ConvertDBNullToInt64(currdr["sourceRowId"]);
            // The selected grid index is captured before anything is removed, so the selection can
            // be restored afterwards.
            int rowIndex = gridPos.SelectedCells[0].RowIndex;

            DataTable dt = binDetail.DataSource as DataTable;

            bool hasRelated = false;
            List<DataRow> removeList = new List<DataRow>();

            // A row with a sourceRowId collects its source row and every sibling that shares the
            // same sourceRowId. Otherwise it collects the rows whose sourceRowId equals its own
            // rowId.
            if (sourceId > 0)
            {
                // 当前行是赠品或活动行
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr != currdr && (CommFunc.ConvertDBNullToInt64(dr["rowId"]) == sourceId || CommFunc.ConvertDBNullToInt64(dr["sourceRowId"]) == sourceId))
                    {
                        hasRelated = true;
                        removeList.Add(dr);
                    }
                }
            }
            else
            {
                // 当前行是商品行，查找所有 sourceRowId=当前行号的赠品行
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr != currdr && CommFunc.ConvertDBNullToInt64(dr["sourceRowId"]) == rowId)
                    {
                        hasRelated = true;
                        removeList.Add(dr);
                    }
                }
            }

            // A bundle line is confirmed first, so that cancelling it leaves every row in place.
            if (CommFunc.ConvertDBNullToInt32(currdr["mFDataType"]) == 93)
            {
                if(MessageBox.Show("该商品为分类打包销售，必须删除所属打包商品，确定删除吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)==DialogResult.Cancel)
                {
                    return;
                }
            }

            if (hasRelated)
            {
                DialogResult dr = MessageBox.Show("发现存在关联赠品/活动数据，是否一并删除？", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                // Cancelling here leaves every row, including the current one, in place.
                if (dr == DialogResult.Cancel) return;
                foreach (var rds in removeList)
                {
                    dt.Rows.Remove(rds);
                }
            }

            // The log entry is written only after both prompts have been accepted.
            SysFunction.A_SetUserLog("mDeleteARow", (System.Data.DataTable)this.binMaster.DataSource, null, currdr, "删除行=>");
            if (CommFunc.ConvertDBNullToInt32(currdr["mFDataType"]) == 93)
            {
                int mFDis_Count = CommFunc.ConvertDBNullToInt32(currdr["mFDis_Count"]);
                // The loop walks backwards, so removing a row does not shift the rows still to be
                // visited.
                for (int i = dt.Rows.Count; i > 0; i--)
                {
                    if (CommFunc.ConvertDBNullToInt32(dt.Rows[i - 1]["mFDis_Count"]) == mFDis_Count)
                    {
                        dt.Rows.Remove(dt.Rows[i - 1]);
                    }
                }
                // Setting the index to the new count makes the check below select the last
                // remaining row.
                rowIndex = dt.Rows.Count;
            }
            else
            {
                binDetail.RemoveCurrent();
            }
            SysClass.setSlaverDtEntryNo(dt);
            // If the deleted row was the last one, the selection steps back. For example, deleting
            // index 4 of 5 rows leaves a count of 4, so index 3 is selected.
            if (rowIndex == dt.Rows.Count) { rowIndex--; }
            // The grid may hold fewer rows than the table count suggests, so the index is checked
            // against gridPos before selecting.
            if (rowIndex >= 0 && gridPos.Rows.Count > rowIndex)
            {
                gridPos.Rows[rowIndex].Selected = true;
            }
        }

        /// <summary>
        /// An older deletion routine. It logs the row before the bundle prompt, does not look for
        /// rows linked through sourceRowId, and selects the row without checking the grid's row
        /// count.
        /// </summary>
        private void btnDel_Click_bak(object sender, EventArgs e)
        {
            if (binDetail.Current != null)
            {
                if (!A_GetRsPos("mDeleteARow", true, 0, true)) return;
                int iRowIndex = this.gridPos.SelectedCells[0].RowIndex;
                DataRow currdr = ((DataRowView)this.binDetail.Current).Row;
                SysFunction.A_SetUserLog("mDeleteARow", (System.Data.DataTable)this.binMaster.DataSource, null, currdr, "删除行=>");
                if (CommFunc.ConvertDBNullToInt32(currdr["mFDataType"]) == 93)
                {
                    if(MessageBox.Show("该商品为分类打包销售，必须删除所属打包商品，确定删除吗?", "请问：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)==DialogResult.Cancel)
                    {
                        return;
                    }
                    int mFDis_Count = CommFunc.ConvertDBNullToInt32(currdr["mFDis_Count"]);
                    for (int i = (this.binDetail.DataSource as DataTable).Rows.Count; i > 0; i--)
                    {
                        if (CommFunc.ConvertDBNullToInt32((this.binDetail.DataSource as DataTable).Rows[i - 1]["mFDis_Count"]) == mFDis_Count)
                        {
                            (this.binDetail.DataSource as DataTable).Rows.Remove((this.binDetail.DataSource as DataTable).Rows[i - 1]);
                        }
                    }
                    iRowIndex = (this.binDetail.DataSource as DataTable).Rows.Count;
                }
                else
                {
                    this.binDetail.RemoveCurrent();
                }
                SysClass.setSlaverDtEntryNo(this.binDetail.DataSource as DataTable);
                if (iRowIndex == (this.binDetail.DataSource as DataTable).Rows.Count) { iRowIndex--; }
                if (iRowIndex >= 0)
                {
                    gridPos.Rows[iRowIndex].Selected = true;
                }
            }
        }
        /// <summary>
        /// Turns the whole bill into a return or back into a sale. If the bill is empty or the
        /// refund flag is set, it hands over to A_SetDataReback(0) instead.
        /// </summary>
        private void A_SetBackAll()
        {
            if (this.pnlChange.Visible)
                A_SetNewBill();
            DataTable dt = (DataTable)this.binDetail.DataSource;
            if (dt.Rows.Count == 0 || SysVar.mFRefundPosFlag)
            {
                this.A_SetDataReback(0);
            }
            else
            {
                // txtGetQty toggles between 1 and -1, and the new value becomes each row's
                // mFPOSType.
                if (CommFunc.ConvertDBNullToInt32(txtGetQty.Text) == 1)
                {
                    this.txtGetQty.Text = "-1";
                }
                else
                {
                    this.txtGetQty.Text = "1";
                }
                DataTable dtGoodsList = (DataTable)this.binDetail.DataSource;
                foreach (DataRow drGoods in dtGoodsList.Rows)
                {
                    drGoods.BeginEdit();
                    // Quantity and amounts are negated, and the discount amount is recomputed from
                    // them. For example, 20 and 16 become -20 and -16, giving -4.
                    drGoods["mFQty"] = (object)-CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
                    drGoods["mFPOSType"] = CommFunc.ConvertDBNullToInt32(txtGetQty.Text.ToString());
                    decimal mFQty = CommFunc.ConvertDBNullToDecimal(drGoods["mFQty"]);
                    decimal mFPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFPrice"]);
                    decimal mFActualPrice = CommFunc.ConvertDBNullToDecimal(drGoods["mFActualPrice"]);
                    SysFunction smSysFun = new SysFunction();
                    drGoods["mFActualAmount"] = (object)-CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]);
                    drGoods["mFAmount"] = (object)-CommFunc.ConvertDBNullToDecimal(drGoods["mFAmount"]);
                    drGoods["mFDisAmount"] = (object)(CommFunc.ConvertDBNullToDecimal(drGoods["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drGoods["mFActualAmount"]));
                    drGoods.EndEdit();
                }
            }
        }
        /// <summary>
        /// Flips a single line between sale and return. When the refund flag is set, it requires
        /// checkExit to pass and then calls A_SetDataReback(1).
        /// </summary>
        private void A_SetBackOne()
        {
            if (SysVar.mFRefundPosFlag)
            {
                if (!checkExit())
                {
                    MessageBox.Show("有未结帐的明细，不能进行单品退货操作！");
                    return;
                }  //非正常退货
                else A_SetDataReback(1);
            }
            else
            {
                if (binDetail.Current != null)
                {
                    DataRow dr = ((DataRowView)binDetail.Current).Row;
                    int iPromType = CommFunc.ConvertDBNullToInt32(dr["mFPromType"]);
                    // Rows with promotion type 99 are not flipped.
                    if (iPromType == 99) return;//促销赠品
                    dr.BeginEdit();
                    dr["mFQty"] = -CommFunc.ConvertDBNullToDecimal(dr["mFQty"]);
                    dr["mFPOSType"] = -CommFunc.ConvertDBNullToDecimal(dr["mFPOSType"]);
                    dr["mFActualAmount"] = -CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                    dr["mFAmount"] = -CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]);
                    dr["mFDisAmount"] = CommFunc.ConvertDBNullToDecimal(dr["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(dr["mFActualAmount"]);
                    dr.EndEdit();

                    // For promotion type 199, every row whose sourceRowId equals this row's rowId
                    // is negated the same way, so the attached rows follow the sign of the main
                    // row.
                    if (iPromType == 199)
                    {
                        //修改附件的数据
                        long rowId = CommFunc.ConvertDBNullToInt64(dr["rowId"]);
                        DataTable dt = binDetail.DataSource as DataTable;
                        DataRow[] drs = dt.Select("sourceRowId=" + rowId);
                        foreach(DataRow drc in drs)
                        {
                            drc["mFQty"] = (object)-CommFunc.ConvertDBNullToDecimal(drc["mFQty"]);
                            drc["mFPOSType"] = (object)-CommFunc.ConvertDBNullToDecimal(drc["mFPOSType"]);
                            drc["mFActualAmount"] = (object)-CommFunc.ConvertDBNullToDecimal(drc["mFActualAmount"]);
                            drc["mFAmount"] = (object)-CommFunc.ConvertDBNullToDecimal(drc["mFAmount"]);
                            drc["mFDisAmount"] = (object)(CommFunc.ConvertDBNullToDecimal(drc["mFAmount"]) - CommFunc.ConvertDBNullToDecimal(drc["mFActualAmount"]));
                        }
                        
                    }
                }
            }
        }
    }
}
