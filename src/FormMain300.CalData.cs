/*
 * Handles the calibration side of the main form: it writes per-module calibration parameters to
 * modules over the serial link, keeps a calibration record per sensor in a local database, opens a
 * live output viewer and keeps the sampling buttons in step with the chosen channel. The list view
 * m_listView_main is the shared state. Its rows are module addresses 1 to the number in
 * m_cmb_SysNum, column 1 holds the sensor ID and column 9 holds the comma-separated parameter
 * string. Writing to modules stamps column 10, and SaveCalDataToBase then copies columns 2 to 10
 * into table 校准表. ReadCalDataFromBase does the reverse and fills the same columns back in.
 */
namespace D03
{
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Threading;

	public partial class FormMain300 : System.Windows.Forms.Form
	{		
		/// <summary>
		/// Writes seven blocks to every checked module, then saves all rows to the database. A
		/// module counts as failed if any of its block writes returns false; it is then unchecked,
		/// and the checked count is compared at the end to report a partial failure.
		/// </summary>
		private void m_button_WriteCalPara_Click(object sender, System.EventArgs e)
		{
			// Pumps the message loop until ListeningTh clears, so a running listener finishes
			// before this handler starts sending on the same port.
			while(ListeningTh == true)
			{
				Application.DoEvents();
			}
			// Without an open port every send would fail, so the handler stops here before
			// touching the progress bar or the list.
			if(CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
			{
				MessageBox.Show("串口尚未打开!","错误",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);          
				return;
			}
			// OWI state is read from the label text on the calibration page, not from the device.
			// If the user declines reactivation, nothing is sent.
			if(m_Edit_OWIState_Cal.Text == "OWI关闭")
			{
				if(MessageBox.Show("OWI通信尚未激活，是否重新激活","提示",System.Windows.Forms.MessageBoxButtons.OKCancel,System.Windows.Forms.MessageBoxIcon.Asterisk) == DialogResult.Cancel)
				{						
					return;
				}
				// On failure, both OWI labels on the main and calibration pages are forced to the
				// closed state so they stay in agreement.
				if(!SendCmdActiveOWI(0))
				{
					MessageBox.Show("OWI激活失败！","错误",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand); 
					m_Edit_OWIState.Text = "OWI关闭";
					m_Edit_OWIState.BackColor = System.Drawing.Color.Red;
					m_Edit_OWIState_Cal.Text = "OWI关闭";
					m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Red;
					return;
				}
				// After a successful activation, both state labels and the button text are updated
				// together.
				m_button_OWIACT_Cal.Text = "测量模式";
				m_Edit_OWIState.Text = "OWI打开";
				m_Edit_OWIState.BackColor = System.Drawing.Color.Green;
				m_Edit_OWIState_Cal.Text = "OWI打开";
				m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Green;
			}
			int i = 0;
			// _MaxAddr bounds every row loop below; it assumes the list has at least that many
			// items.
			int _MaxAddr = Convert.ToInt32(m_cmb_SysNum.Text.Trim());

			string [] caldata = new string[16];
            string szCalPara = "";
            
			m_progressBar_Main.Value = 0;

			// Pre-check only: it looks for at least one checked row with a non-empty column 9, so
			// an empty selection is reported before anything is sent. The loop below still visits
			// every checked row.
			for(i = 0;i<_MaxAddr;i++)
			{
				if(m_listView_main.Items[i].Checked == true && m_listView_main.Items[i].SubItems[9].Text != "")
				{
					break;
				}
			}

			// i reaches _MaxAddr only if the pre-check loop never broke, meaning no row qualified.
			if(i>=_MaxAddr)
			{
				MessageBox.Show("未发现可计算的模块！","错误",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand); 
				return;
			}

			// Taken before any writes, so later unchecking on failure makes the final CheckedItems
			// count smaller than this number.
			int nCheckedNum = m_listView_main.CheckedItems.Count;

			// Module address is the row index plus one; row 0 is sent as address 1.
			for(i = 0;i<_MaxAddr;i++)
			{
				if(m_listView_main.Items[i].Checked == true)
				{
					szCalPara = m_listView_main.Items[i].SubItems[9].Text;

					szCalPara = szCalPara.Trim();

					// Splitting replaces the 16-entry array; the code below reads indices 0 to 19,
					// so column 9 must hold at least twenty comma-separated values.
					caldata = szCalPara.Split(Convert.ToChar(","));

					// Indices 0–15 are read in groups of four as H0–H3, G0–G3, N0–N3 and M0–M3;
					// indices 16–19 are the TADC and PADC gain and offset. Each value must parse
					// as an unsigned 16-bit number, or Convert throws.
					UInt16 nH0 = Convert.ToUInt16(caldata[0].Trim());
					UInt16 nH1 = Convert.ToUInt16(caldata[1].Trim());	
					UInt16 nH2 = Convert.ToUInt16(caldata[2].Trim());	
					UInt16 nH3 = Convert.ToUInt16(caldata[3].Trim());
					UInt16 nG0 = Convert.ToUInt16(caldata[4].Trim());
					UInt16 nG1 = Convert.ToUInt16(caldata[5].Trim());
					UInt16 nG2 = Convert.ToUInt16(caldata[6].Trim());
					UInt16 nG3 = Convert.ToUInt16(caldata[7].Trim());	
					UInt16 nN0 = Convert.ToUInt16(caldata[8].Trim());	
					UInt16 nN1 = Convert.ToUInt16(caldata[9].Trim());
					UInt16 nN2 = Convert.ToUInt16(caldata[10].Trim());		
					UInt16 nN3 = Convert.ToUInt16(caldata[11].Trim());	
					UInt16 nM0 = Convert.ToUInt16(caldata[12].Trim());
					UInt16 nM1 = Convert.ToUInt16(caldata[13].Trim());
					UInt16 nM2 = Convert.ToUInt16(caldata[14].Trim());	
					UInt16 nM3 = Convert.ToUInt16(caldata[15].Trim());
					UInt16 nTadcGain = Convert.ToUInt16(caldata[16].Trim());
					UInt16 nTadcOfst = Convert.ToUInt16(caldata[17].Trim());
					UInt16 nPadcGain = Convert.ToUInt16(caldata[18].Trim());
					UInt16 nPadcOfst = Convert.ToUInt16(caldata[19].Trim());	

					// Each 16-bit value is split low byte first into two CacheData entries. For
					// nH0 = 1000 (0x03E8): entry 0 = 0xE8 = 232 and entry 1 = 0x03 = 3. Block 0
					// carries H0, G0, N0, H1.
					CGlobalVar.CacheData[0]=(UInt16)(nH0 & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(nH0 >> 8);
					
					CGlobalVar.CacheData[2]=(UInt16)(nG0 & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(nG0 >> 8);

					CGlobalVar.CacheData[4]=(UInt16)(nN0 & 0x00FF);
					CGlobalVar.CacheData[5]=(UInt16)(nN0 >> 8);

					CGlobalVar.CacheData[6]=(UInt16)(nH1 & 0x00FF);
					CGlobalVar.CacheData[7]=(UInt16)(nH1 >> 8);

					// Blocks are numbered 0, 1, 2, 6, 7, 8, 9, and each call sends CacheData
					// entries 0–7. A false return only unchecks the row; the remaining blocks for
					// this module are still sent.
					if(SendCmdWriteEEPZone((UInt16)(i+1),0,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}
					// A 60 ms pause separates consecutive block writes to the same module.
					Thread.Sleep(60);

					// The progress bar restarts at 20 for each module and climbs to 80, so it
					// shows progress within one module, not across modules.
					m_progressBar_Main.Value = 20;

					CGlobalVar.CacheData[0]=(UInt16)(nG1 & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(nG1 >> 8);
					
					CGlobalVar.CacheData[2]=(UInt16)(nN1 & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(nN1 >> 8);

					CGlobalVar.CacheData[4]=(UInt16)(nH2 & 0x00FF);
					CGlobalVar.CacheData[5]=(UInt16)(nH2 >> 8);

					CGlobalVar.CacheData[6]=(UInt16)(nG2 & 0x00FF);
					CGlobalVar.CacheData[7]=(UInt16)(nG2 >> 8);

					if(SendCmdWriteEEPZone((UInt16)(i+1),1,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}
					Thread.Sleep(60);

					m_progressBar_Main.Value = 40;

					CGlobalVar.CacheData[0]=(UInt16)(nN2 & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(nN2 >> 8);
					
					// Block 2 mixes N2 from the parameter string with A0–A2 taken from the shared
					// RamCFG_300_W configuration rather than from column 9.
					CGlobalVar.CacheData[2]=(UInt16)(CGlobalVar.RamCFG_300_W.A0 & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(CGlobalVar.RamCFG_300_W.A0 >> 8);

					CGlobalVar.CacheData[4]=(UInt16)(CGlobalVar.RamCFG_300_W.A1 & 0x00FF);
					CGlobalVar.CacheData[5]=(UInt16)(CGlobalVar.RamCFG_300_W.A1 >> 8);

					CGlobalVar.CacheData[6]=(UInt16)(CGlobalVar.RamCFG_300_W.A2 & 0x00FF);
					CGlobalVar.CacheData[7]=(UInt16)(CGlobalVar.RamCFG_300_W.A2 >> 8);

					if(SendCmdWriteEEPZone((UInt16)(i+1),2,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}

					m_progressBar_Main.Value = 50;

					Thread.Sleep(60);

					// Block 6 carries PHighClam from the shared configuration, then PADC gain,
					// PADC offset and H3.
					CGlobalVar.CacheData[0]=(UInt16)(CGlobalVar.RamCFG_300_W.PHighClam & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(CGlobalVar.RamCFG_300_W.PHighClam >> 8);
					
					CGlobalVar.CacheData[2]=(UInt16)(nPadcGain & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(nPadcGain >> 8);

					CGlobalVar.CacheData[4]=(UInt16)(nPadcOfst & 0x00FF);
					CGlobalVar.CacheData[5]=(UInt16)(nPadcOfst >> 8);

					CGlobalVar.CacheData[6]=(UInt16)(nH3 & 0x00FF);
					CGlobalVar.CacheData[7]=(UInt16)(nH3 >> 8);

					if(SendCmdWriteEEPZone((UInt16)(i+1),6,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}

					m_progressBar_Main.Value = 60;

					Thread.Sleep(60);

					// Block 7 carries G3, N3, M0 and M1, split into byte pairs like the blocks
					// before it.
					CGlobalVar.CacheData[0]=(UInt16)(nG3 & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(nG3 >> 8);
					
					CGlobalVar.CacheData[2]=(UInt16)(nN3 & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(nN3 >> 8);

					CGlobalVar.CacheData[4]=(UInt16)(nM0 & 0x00FF);
					CGlobalVar.CacheData[5]=(UInt16)(nM0 >> 8);

					CGlobalVar.CacheData[6]=(UInt16)(nM1 & 0x00FF);
					CGlobalVar.CacheData[7]=(UInt16)(nM1 >> 8);

					if(SendCmdWriteEEPZone((UInt16)(i+1),7,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}

					m_progressBar_Main.Value = 70;

					Thread.Sleep(60);

					CGlobalVar.CacheData[0]=(UInt16)(nM2 & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(nM2 >> 8);
					
					CGlobalVar.CacheData[2]=(UInt16)(nM3 & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(nM3 >> 8);

					// In block 8, only M2 and M3 are split into byte pairs. Entries 4–7 are copied
					// whole from the configuration, one value per entry.
					CGlobalVar.CacheData[4]=CGlobalVar.RamCFG_300_W.Diag_stus;

					// EEPLock is set to 1 in the shared configuration itself, not just in the
					// buffer, so it stays 1 for later code that reads RamCFG_300_W.
					CGlobalVar.RamCFG_300_W.EEPLock = 0x0001;
					CGlobalVar.CacheData[5]=CGlobalVar.RamCFG_300_W.EEPLock;

					CGlobalVar.CacheData[6]=CGlobalVar.RamCFG_300_W.AFEDiag_CFG;
					
					CGlobalVar.CacheData[7]=CGlobalVar.RamCFG_300_W.AFEDiag_MSK;

					
					if(SendCmdWriteEEPZone((UInt16)(i+1),8,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}

					m_progressBar_Main.Value = 80;

					Thread.Sleep(60);

					// Block 9 ends with Fault1_CFG, Fault2_CFG, TADC gain and TADC offset.
					CGlobalVar.CacheData[0]=(UInt16)(CGlobalVar.RamCFG_300_W.Fault1_CFG & 0x00FF);
					CGlobalVar.CacheData[1]=(UInt16)(CGlobalVar.RamCFG_300_W.Fault1_CFG >> 8);
					
					CGlobalVar.CacheData[2]=(UInt16)(CGlobalVar.RamCFG_300_W.Fault2_CFG & 0x00FF);
					CGlobalVar.CacheData[3]=(UInt16)(CGlobalVar.RamCFG_300_W.Fault2_CFG >> 8);

					CGlobalVar.CacheData[4]=(UInt16)(nTadcGain & 0x00FF);
					CGlobalVar.CacheData[5]=(UInt16)(nTadcGain >> 8);

					CGlobalVar.CacheData[6]=(UInt16)(nTadcOfst & 0x00FF);
					CGlobalVar.CacheData[7]=(UInt16)(nTadcOfst >> 8);

					
					if(SendCmdWriteEEPZone((UInt16)(i+1),9,CGlobalVar.CacheData) != true)
					{
						m_listView_main.Items[i].Checked = false;
					}
					// The timestamp goes into column 10 only if all seven writes succeeded.
					// SaveCalDataToBase stores that column as the calibration time.
					if(m_listView_main.Items[i].Checked == true)
					{
						m_listView_main.Items[i].SubItems[10].Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");	//校准时间
					}
				}
			}

			// Set after all modules are done, before the database save.
			m_progressBar_Main.Value = 90;

			// Saves every row that has a sensor ID, not only the rows written now; a database
			// failure is reported but does not undo the module writes.
			bool bSaveOK = SaveCalDataToBase();
			if(!bSaveOK)
			{
				MessageBox.Show("数据库操作失败！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			}

			RefreshListViewColor();

			m_progressBar_Main.Value = 100;

			// A module failure message takes priority. The success message appears only when no
			// module failed and the save succeeded.
			if(m_listView_main.CheckedItems.Count < nCheckedNum)
			{
				MessageBox.Show("部分模块写入失败！","错误",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
			}
			else if(bSaveOK)
			{
				MessageBox.Show("写入成功！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// 保存校准数据
		/// </summary>
		private bool SaveCalDataToBase()
		{
			// Opens the database file CalData.zls in the startup folder. For each row with a
			// sensor ID it updates the matching 校准表 record, or inserts one, and increments its
			// calibration count. Any error closes the connection and returns false; rows saved
			// before the error stay saved.
			int _MaxAddr = Convert.ToInt32(m_cmb_SysNum.Text.Trim());

			string _szFileName;	
			string _szSqlStr;
			OleDbDataAdapter _objOleDbDataAdapter = new OleDbDataAdapter();
			DataSet _objDataSet = new DataSet();
			OleDbConnection _objOleDbConnect;
			OleDbCommand _objOleDbCommand = new OleDbCommand();				
			OleDbCommandBuilder _objOleDbCommandBuilder = new OleDbCommandBuilder();	

			try
			{
				_szFileName = Application.StartupPath + "\\CalData.zls";	
				// A failure to open returns false before any row is touched.
				_objOleDbConnect = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _szFileName+";Jet OLEDB:Database Password=<database-password>;");
				_objOleDbConnect.Open();
				_objOleDbCommand.Connection = _objOleDbConnect;
			}
			catch
			{
				return false;
			}

			DataRow newRow;

			string szSensorID;
			int iCalNum;

			// Rows with a blank sensor ID in column 1 are skipped, whether or not they are
			// checked.
			for(int i=0;i<_MaxAddr;i++)
			{
				szSensorID = m_listView_main.Items[i].SubItems[1].Text.Trim();

				if(szSensorID != "")
				{
					try
					{
						_szSqlStr = "select * from 校准表 where 传感器编号 = ?";
					
						_objOleDbCommand.CommandText = _szSqlStr;
						_objOleDbCommand.Parameters.Clear();
						// OLE DB binds ? placeholders by position, so the name given here is not
						// used for matching.
						_objOleDbCommand.Parameters.AddWithValue("@SensorID", szSensorID);
						_objOleDbDataAdapter.SelectCommand = _objOleDbCommand;
						// The command builder derives the INSERT and UPDATE commands that Update
						// at the end of the loop body needs from this SELECT.
						_objOleDbCommandBuilder.DataAdapter = _objOleDbDataAdapter;

						// Fill appends to the "CalData" table, so Rows[0] is this sensor's record
						// only because the DataSet is cleared after every sensor.
						_objOleDbDataAdapter.Fill(_objDataSet, "CalData");

						if(_objDataSet.Tables["CalData"].Rows.Count >0)
						{
							// The stored count is read as text and parsed; a record whose count
							// exceeds 500 makes the whole save stop with false. Example: a stored
							// "3" is written back as "4", while a stored "501" aborts.
							iCalNum = Convert.ToInt32(_objDataSet.Tables["CalData"].Rows[0]["校准次数"].ToString());
							if(iCalNum > 500)
							{
								_objOleDbConnect.Close();
								return false;
							}
							

							iCalNum += 1;							

							// Columns 2–10 of the row are copied over the existing record's
							// fields, together with the new count.
							_objDataSet.Tables["CalData"].Rows[0].BeginEdit();
							_objDataSet.Tables["CalData"].Rows[0]["输出类型"] = m_listView_main.Items[i].SubItems[2].Text;
							_objDataSet.Tables["CalData"].Rows[0]["理想输出"] = m_listView_main.Items[i].SubItems[3].Text;
							_objDataSet.Tables["CalData"].Rows[0]["测量输出"] = m_listView_main.Items[i].SubItems[4].Text;
							_objDataSet.Tables["CalData"].Rows[0]["DAC输出"] = m_listView_main.Items[i].SubItems[5].Text;
							_objDataSet.Tables["CalData"].Rows[0]["PADC输出"] = m_listView_main.Items[i].SubItems[6].Text;
							_objDataSet.Tables["CalData"].Rows[0]["TADC输出"] = m_listView_main.Items[i].SubItems[7].Text;
							_objDataSet.Tables["CalData"].Rows[0]["校准类型"] = m_listView_main.Items[i].SubItems[8].Text;
							_objDataSet.Tables["CalData"].Rows[0]["校准参数"] = m_listView_main.Items[i].SubItems[9].Text;
							_objDataSet.Tables["CalData"].Rows[0]["校准时间"] = m_listView_main.Items[i].SubItems[10].Text;
							_objDataSet.Tables["CalData"].Rows[0]["校准次数"] = string.Format("{0}",iCalNum);
							_objDataSet.Tables["CalData"].Rows[0].EndEdit();
						}
						else
						{
							// Unknown sensor: a new record is built from columns 1–10 with count
							// "1".
							newRow = _objDataSet.Tables["CalData"].NewRow();
						
							newRow["传感器编号"] = m_listView_main.Items[i].SubItems[1].Text;
							newRow["输出类型"] = m_listView_main.Items[i].SubItems[2].Text;
							newRow["理想输出"] = m_listView_main.Items[i].SubItems[3].Text;
							newRow["测量输出"] = m_listView_main.Items[i].SubItems[4].Text;
							newRow["DAC输出"] = m_listView_main.Items[i].SubItems[5].Text;
							newRow["PADC输出"] = m_listView_main.Items[i].SubItems[6].Text;
							newRow["TADC输出"] = m_listView_main.Items[i].SubItems[7].Text;
							newRow["校准类型"] = m_listView_main.Items[i].SubItems[8].Text;
							newRow["校准参数"] = m_listView_main.Items[i].SubItems[9].Text;
							newRow["校准时间"] = m_listView_main.Items[i].SubItems[10].Text;
							newRow["校准次数"] = "1";
						
							_objDataSet.Tables["CalData"].Rows.Add(newRow);
						}	
						
						// Update sends the edited or added row using the builder's commands. Clear
						// then empties the table so the next Fill starts fresh.
						_objOleDbDataAdapter.Update(_objDataSet, "CalData");
						_objDataSet.Clear();
					}
					catch
					{
						// Any failure while querying or updating ends the whole save, leaving
						// later rows unsaved.
						_objOleDbConnect.Close();
						return false;
					}
				}

			}

			// Reaching this point means every row was processed; only a failure on close can still
			// turn the result false.
			try
			{
				_objOleDbConnect.Close();
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 读取校准数据
		/// </summary>
		private bool ReadCalDataFromBase()
		{
			// Fills columns 2–10 of each row that has a sensor ID from its 校准表 record, and blanks
			// them when no record exists. It opens the same file, uses the same query, and follows
			// the same early-return rules as SaveCalDataToBase.
			int _MaxAddr = Convert.ToInt32(m_cmb_SysNum.Text.Trim());

			string _szFileName;	
			string _szSqlStr;
			OleDbDataAdapter _objOleDbDataAdapter = new OleDbDataAdapter();
			DataSet _objDataSet = new DataSet();
			OleDbConnection _objOleDbConnect;
			OleDbCommand _objOleDbCommand = new OleDbCommand();				
			OleDbCommandBuilder _objOleDbCommandBuilder = new OleDbCommandBuilder();	

			try
			{
				_szFileName = Application.StartupPath + "\\CalData.zls";	
				_objOleDbConnect = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _szFileName+";Jet OLEDB:Database Password=<database-password>;");
				_objOleDbConnect.Open();
				_objOleDbCommand.Connection = _objOleDbConnect;
			}
			catch
			{
				return false;
			}

			string szSensorID;	
			int iCalNum;

			for(int i=0;i<_MaxAddr;i++)
			{
				szSensorID = m_listView_main.Items[i].SubItems[1].Text.Trim();

				if(szSensorID != "")
				{
					try
					{

						_szSqlStr = "select * from 校准表 where 传感器编号 = ?";
					
						_objOleDbCommand.CommandText = _szSqlStr;
						_objOleDbCommand.Parameters.Clear();
						_objOleDbCommand.Parameters.AddWithValue("@SensorID", szSensorID);
						_objOleDbDataAdapter.SelectCommand = _objOleDbCommand;
						_objOleDbCommandBuilder.DataAdapter = _objOleDbDataAdapter;

						_objOleDbDataAdapter.Fill(_objDataSet, "CalData");
						
						// One sensor's record is looked at per pass, because the DataSet is
						// cleared at the end of each pass.
						if(_objDataSet.Tables["CalData"].Rows.Count >0)
						{
                            // A record whose count exceeds 500 stops loading for that row and
                            // every row after it.
                            iCalNum = Convert.ToInt32(_objDataSet.Tables["CalData"].Rows[0]["校准次数"].ToString());
                            if (iCalNum > 500)
                            {
                                _objOleDbConnect.Close();
                                return false;
                            }

                            // Each field goes through Convert.ToString, so an empty database field
                            // shows as an empty cell.
                            m_listView_main.Items[i].SubItems[2].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["输出类型"]);
                            m_listView_main.Items[i].SubItems[3].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["理想输出"]);
                            m_listView_main.Items[i].SubItems[4].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["测量输出"]);
                            m_listView_main.Items[i].SubItems[5].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["DAC输出"]);
                            m_listView_main.Items[i].SubItems[6].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["PADC输出"]);
                            m_listView_main.Items[i].SubItems[7].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["TADC输出"]);
                            m_listView_main.Items[i].SubItems[8].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["校准类型"]);
                            m_listView_main.Items[i].SubItems[9].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["校准参数"]);
                            m_listView_main.Items[i].SubItems[10].Text = Convert.ToString(_objDataSet.Tables["CalData"].Rows[0]["校准时间"]);
						}
						else
						{
							// No record: old values are cleared so no data from an earlier sensor
							// stays on this row.
							m_listView_main.Items[i].SubItems[2].Text = "";
							m_listView_main.Items[i].SubItems[3].Text = "";
							m_listView_main.Items[i].SubItems[4].Text = "";
							m_listView_main.Items[i].SubItems[5].Text = "";
							m_listView_main.Items[i].SubItems[6].Text = "";
							m_listView_main.Items[i].SubItems[7].Text = "";
							m_listView_main.Items[i].SubItems[8].Text = "";
							m_listView_main.Items[i].SubItems[9].Text = "";
							m_listView_main.Items[i].SubItems[10].Text = "";
						}
						
						// The table is cleared after each sensor so Rows[0] on the next pass is
						// that sensor's record.
						_objOleDbDataAdapter.Update(_objDataSet, "CalData");
						_objDataSet.Clear();

					}
					catch
					{
						_objOleDbConnect.Close();
						return false;
					}
				}
			}

			try
			{
				_objOleDbConnect.Close();
			}
			catch
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// 保存校准数据到文件及数据库
		/// </summary>
		private void m_button_SaveField_Click(object sender, System.EventArgs e)
		{
			// Writes the form's calibration settings through SaveMainCalSet first, then saves the
			// list rows to the database; only the database result decides the message shown.
			SaveMainCalSet();

			if(!SaveCalDataToBase())
			{
				MessageBox.Show("数据库操作失败！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);				
			}
			else
			{
				MessageBox.Show("数据保存完毕！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// 菜单命令：实时输出查看
		/// </summary>
		private void m_MenuItem_LookOutput_Click(object sender, System.EventArgs e)
		{
			// Waits for the listener and checks the port the same way as the write handler, before
			// anything is sent.
			while(ListeningTh == true)
			{
				Application.DoEvents();
			}
			if(CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
			{
				MessageBox.Show("串口尚未打开!","错误",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);          
				return;
			}			
	
			int _MaxAddr = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
			int i;

			// The viewer's address list is rebuilt from the checked rows, one 1-based address
			// each.
			CGlobalVar.FrmLookOutput.m_cmb_LookOutAddr.Items.Clear();
			for(i = 0;i<_MaxAddr;i++)
			{
				if(m_listView_main.Items[i].Checked == true)
				{
					CGlobalVar.FrmLookOutput.m_cmb_LookOutAddr.Items.Add(string.Format("{0}",(i+1)));				
				}
			}

			try
			{
				// With no selected row, SelectedItems[0] throws and the handler returns without a
				// message.
				i = m_listView_main.SelectedItems[0].Index;		
			}
			catch
			{
				return;
			}
						
			if(i >= _MaxAddr)
			{
				MessageBox.Show("未发现连接模块！","错误",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;				
			}
	
			// OWI is closed before viewing. If closing fails, nothing more happens and the labels
			// are left as they were.
			if(SendCmdCloseOWI(0))
			{
				// An unchecked selected row skips the viewer but still sets the labels to closed
				// below, since OWI was closed above.
				if(m_listView_main.Items[i].Checked == true)
				{
					CGlobalVar.FrmLookOutput.Location = Control.MousePosition;
					// A column 2 value of "电流" selects channel 1 in mA; any other value, including
					// empty, selects channel 2 in V.
					if(m_listView_main.Items[i].SubItems[2].Text == "电流")
					{
						CGlobalVar.FrmLookOutput.m_nChannel = 1;
						CGlobalVar.FrmLookOutput.m_label_Unit.Text = "mA";
						CGlobalVar.FrmLookOutput.m_cmb_LookOutAddr.Text = string.Format("{0}",(i+1));
						CGlobalVar.FrmLookOutput.StartLook();
					}
					else
					{
						CGlobalVar.FrmLookOutput.m_nChannel = 2;
						CGlobalVar.FrmLookOutput.m_label_Unit.Text = "V";
						CGlobalVar.FrmLookOutput.m_cmb_LookOutAddr.Text = string.Format("{0}",(i+1));
						CGlobalVar.FrmLookOutput.StartLook();
					}
					// m_bSamStart is true only while the modal viewer is open; ShowDialog blocks
					// until it closes.
					m_bSamStart = true;
					CGlobalVar.FrmLookOutput.ShowDialog();
					m_bSamStart = false;
				}
				// The labels match the closed OWI: the button offers activation again and both
				// state fields turn red.
				m_button_OWIACT_Cal.Text = "激活OWI";
				m_Edit_OWIState.Text = "OWI关闭";
				m_Edit_OWIState.BackColor = System.Drawing.Color.Red;
				m_Edit_OWIState_Cal.Text = "OWI关闭";
				m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Red;
			}
		}

		/// <summary>
		/// DAC输出基准调整
		/// </summary>
		private void m_Menu_DACRef_Click(object sender, System.EventArgs e)
		{
			// Opens a new DAC reference dialog each time and blocks until it closes.
			FormDacRef DacRefFrm = new FormDacRef();
			DacRefFrm.ShowDialog();
		}

		/// <summary>
		/// 在此配置压力量程，刷新窗口
		/// </summary>
		private void m_cmb_PGain_Cal_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected; cast to UInt16 it becomes 65535, which
			// fails the upper check.
			UInt16 _temp = (UInt16)m_cmb_PGain_Cal.SelectedIndex;
			if(( _temp< 0x0000)||( _temp> 32))
			{
				MessageBox.Show("选择错误！","提示",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}	
			// Only the low five bits of PGain_Slct are replaced. Example: 0x1234 & 0xFFE0 =
			// 0x1220, then OR with index 5 gives 0x1225.
			CGlobalVar.RamCFG_300_W.PGain_Slct = (UInt16)(CGlobalVar.RamCFG_300_W.PGain_Slct & 0xFFE0);
			CGlobalVar.RamCFG_300_W.PGain_Slct = (UInt16)(CGlobalVar.RamCFG_300_W.PGain_Slct | _temp);
			// The form is refreshed from the new value before CalcuCHKS recalculates.
			RefreshFormMain();
			CGlobalVar.CalcuCHKS();
		}

		/// <summary>
		///传感器通道切换，此部分要控制按钮的有效性及显示色   
		/// </summary>
		private void m_radio_T1Enable_Click(object sender, System.EventArgs e)
		{
			// All four channel radio buttons share the same handler body, RefreshRadioButton.
			RefreshRadioButton();
		}

		/// <summary>
		///传感器通道切换，此部分要控制按钮的有效性及显示色   
		/// </summary>
		private void m_radio_T2Enable_Click(object sender, System.EventArgs e)
		{
			RefreshRadioButton();
		}

		/// <summary>
		///传感器通道切换，此部分要控制按钮的有效性及显示色   
		/// </summary>
		private void m_radio_T3Enable_Click(object sender, System.EventArgs e)
		{
			RefreshRadioButton();
		}

		/// <summary>
		///传感器通道切换，此部分要控制按钮的有效性及显示色   
		/// </summary>
		private void m_radio_T4Enable_Click(object sender, System.EventArgs e)
		{
			RefreshRadioButton();
		}

		/// <summary>
		///传感器通道切换，此部分要控制按钮的有效性及显示色   
		/// </summary>
		private void RefreshRadioButton()
		{
			// Enables only the four sample buttons of the checked channel and disables the other
			// twelve. If no radio is checked, the buttons are left unchanged.
			if(m_radio_T1Enable.Checked == true)
			{
				m_button_SamT1P1.Enabled = true;
				m_button_SamT1P2.Enabled = true;
				m_button_SamT1P3.Enabled = true;
				m_button_SamT1P4.Enabled = true;
					
				m_button_SamT2P1.Enabled = false;
				m_button_SamT2P2.Enabled = false;
				m_button_SamT2P3.Enabled = false;
				m_button_SamT2P4.Enabled = false;

				m_button_SamT3P1.Enabled = false;
				m_button_SamT3P2.Enabled = false;
				m_button_SamT3P3.Enabled = false;
				m_button_SamT3P4.Enabled = false;
                
				m_button_SamT4P1.Enabled = false;
				m_button_SamT4P2.Enabled = false;
				m_button_SamT4P3.Enabled = false;
				m_button_SamT4P4.Enabled = false;
					
				// RefreshSamBtn runs before the images below, so the yellow image set next is what
				// stays on the active channel's buttons whose flag is false.
				RefreshSamBtn();

				// A button whose m_bT1Px_Down flag is false is shown yellow; buttons whose flag is
				// true keep the image RefreshSamBtn left.
				if(m_bT1P1_Down == false)
				{
					m_button_SamT1P1.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT1P2_Down == false)
				{
					m_button_SamT1P2.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT1P3_Down == false)
				{
					m_button_SamT1P3.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT1P4_Down == false)
				{
					m_button_SamT1P4.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
			}
			else if(m_radio_T2Enable.Checked == true)
			{
				// Channel 2 follows the same pattern: its four buttons are enabled and the rest
				// disabled, then the same yellow rule uses its own flags.
				m_button_SamT1P1.Enabled = false;
				m_button_SamT1P2.Enabled = false;
				m_button_SamT1P3.Enabled = false;
				m_button_SamT1P4.Enabled = false;
					
				m_button_SamT2P1.Enabled = true;
				m_button_SamT2P2.Enabled = true;
				m_button_SamT2P3.Enabled = true;
				m_button_SamT2P4.Enabled = true;

				m_button_SamT3P1.Enabled = false;
				m_button_SamT3P2.Enabled = false;
				m_button_SamT3P3.Enabled = false;
				m_button_SamT3P4.Enabled = false;
                
				m_button_SamT4P1.Enabled = false;
				m_button_SamT4P2.Enabled = false;
				m_button_SamT4P3.Enabled = false;
				m_button_SamT4P4.Enabled = false;
					
				RefreshSamBtn();

				if(m_bT2P1_Down == false)
				{
					m_button_SamT2P1.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT2P2_Down == false)
				{
					m_button_SamT2P2.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT2P3_Down == false)
				{
					m_button_SamT2P3.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT2P4_Down == false)
				{
					m_button_SamT2P4.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
			}
			else if(m_radio_T3Enable.Checked == true)
			{
				// Channel 3 follows the same pattern, using the m_bT3Px_Down flags.
				m_button_SamT1P1.Enabled = false;
				m_button_SamT1P2.Enabled = false;
				m_button_SamT1P3.Enabled = false;
				m_button_SamT1P4.Enabled = false;
					
				m_button_SamT2P1.Enabled = false;
				m_button_SamT2P2.Enabled = false;
				m_button_SamT2P3.Enabled = false;
				m_button_SamT2P4.Enabled = false;

				m_button_SamT3P1.Enabled = true;
				m_button_SamT3P2.Enabled = true;
				m_button_SamT3P3.Enabled = true;
				m_button_SamT3P4.Enabled = true;
                
				m_button_SamT4P1.Enabled = false;
				m_button_SamT4P2.Enabled = false;
				m_button_SamT4P3.Enabled = false;
				m_button_SamT4P4.Enabled = false;
					
				RefreshSamBtn();

				if(m_bT3P1_Down == false)
				{
					m_button_SamT3P1.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT3P2_Down == false)
				{
					m_button_SamT3P2.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT3P3_Down == false)
				{
					m_button_SamT3P3.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT3P4_Down == false)
				{
					m_button_SamT3P4.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
			}
			else if(m_radio_T4Enable.Checked == true)
			{
				// Channel 4 follows the same pattern, using the m_bT4Px_Down flags.
				m_button_SamT1P1.Enabled = false;
				m_button_SamT1P2.Enabled = false;
				m_button_SamT1P3.Enabled = false;
				m_button_SamT1P4.Enabled = false;
					
				m_button_SamT2P1.Enabled = false;
				m_button_SamT2P2.Enabled = false;
				m_button_SamT2P3.Enabled = false;
				m_button_SamT2P4.Enabled = false;

				m_button_SamT3P1.Enabled = false;
				m_button_SamT3P2.Enabled = false;
				m_button_SamT3P3.Enabled = false;
				m_button_SamT3P4.Enabled = false;
	                
				m_button_SamT4P1.Enabled = true;
				m_button_SamT4P2.Enabled = true;
				m_button_SamT4P3.Enabled = true;
				m_button_SamT4P4.Enabled = true;
					
				RefreshSamBtn();

				if(m_bT4P1_Down == false)
				{
					m_button_SamT4P1.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT4P2_Down == false)
				{
					m_button_SamT4P2.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT4P3_Down == false)
				{
					m_button_SamT4P3.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
				if(m_bT4P4_Down == false)
				{
					m_button_SamT4P4.BackgroundImage = D03.Properties.Resources.sambuttonyellow;
				}
			}        
		}
	}
}
