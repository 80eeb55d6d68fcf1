/*
 * Reads a whole text or CSV data file and guesses its layout by heuristics: header lines, step
 * count, channel count, column count and width, and sample frequency. It then shows up to the
 * first 100 lines, numbered, beside editable settings. Every text box and check box in
 * groupBoxPreview has a Tag naming a DataFileOption property. Reflection copies values into the
 * controls when the dialog is shown, and writes them back on CheckedChanged or Validating. Callers
 * set Filename and FileOption before showing the dialog, and read FileOption afterwards to get the
 * edited settings.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using StrongMotion;
using static StrongMotion.Record;
using ViewWave.Properties;
using Utility;

namespace ViewWave
{
	public partial class FilePreviewDialog : Form
	{
		const int MAX_LINES=100;

		DataFileOption fileOption;
		string[] lines;
		int numLines;
		/// <summary>
		/// Nonzero while the Shown handler loads the controls. Any CheckedChanged raised by that
		/// loading then skips the CSV count adjustments, which the analysis has already applied.
		/// </summary>
		int ignoreRefresh;

		public string Filename { get; set; }

		public DataFileOption FileOption
		{
			get { return fileOption; }
			// Keeps what CloneObject returns, not the caller's object; the getter returns that
			// working object.
			set { fileOption=value.CloneObject(); }
		}

		public FilePreviewDialog()
		{
			InitializeComponent();

			StartPosition=FormStartPosition.CenterParent;

			// checkBoxDetail takes checkBoxIgnoreFirst's place; SwitchControlVisible shows only
			// one of the two for each data form.
			checkBoxDetail.Location=checkBoxIgnoreFirst.Location;
			checkBoxLabel.Location=labelWidth.Location;
		}

		void FilePreviewer_Shown(object sender, EventArgs e)
		{
			Text=Filename+" - "+Resources.TitleFilePrev;
			lines=File.ReadAllLines(Filename);

			// CSV files are always treated as a matrix, so the structure choice is locked.
			if(fileOption.FileType==FileTypes.Csv)
			{
				fileOption.DataForm=DataForms.Matrix; //matrix structure
				comboBoxStructure.Enabled=labelStructure.Enabled=false;
				AnalyzeCsvFile();
			}
			else
			{
				comboBoxStructure.Enabled=labelStructure.Enabled=true;
				AnalyzeTextFile();
			}

			ignoreRefresh++;
			foreach(Control ctl in groupBoxPreview.Controls)
			{
				TextBox textBox=ctl as TextBox;
				if(textBox!=null)
				{
					// The Tag must name a property of the option type, or GetProperty returns null
					// and the next line throws.
					string propName=textBox.Tag.ToString();
					PropertyInfo pi=fileOption.GetType().GetProperty(propName);
					textBox.Text=pi.GetValue(fileOption).ToString();
				}

				CheckBox chkBox=ctl as CheckBox;
				if(chkBox!=null)
				{
					string propName=chkBox.Tag.ToString();
					PropertyInfo pi=fileOption.GetType().GetProperty(propName);
					chkBox.Checked=(bool)pi.GetValue(fileOption);
				}
			}
			// Setting the index raises SelectedIndexChanged, which stores DataForm and updates
			// visibility. That update reads checkBoxDetail.Checked, so the check boxes must be
			// loaded first. The enum values must match the order of the two combo items.
			comboBoxStructure.SelectedIndex=(int)fileOption.DataForm; //!!!Must be after above changes

			ignoreRefresh--;

			//show preview
			string preview="";
			numLines=MAX_LINES;
			if(numLines>lines.Length)
				numLines=lines.Length;
			for(int i=0;i<numLines;i++)
				preview+=(i+1).ToString("000:")+lines[i]+Environment.NewLine;
			textBoxPreview.Text=preview;

			SwitchControlVisible();
		}

		void AnalyzeCsvFile()
		{
			//determinate number of header lines, number of channels and number of steps
			int prevCommaCount=0, currCommaCount;
			int i;

			// Example: "Title", "a,b,c", "1,2,3" have 0, 2 and 2 commas, so the loop breaks at
			// i=2. That gives HeaderLineCount 1, StepCount 2 (1 with HasLabel) and ChannelCount 3.
			// If no two neighbouring lines match, i ends at lines.Length.
			for(i=0;i<lines.Length;i++)
			{
				currCommaCount=lines[i].Count(c=>c==',');
				//在第一次现有数据行就找到前后逗号数量相等的那个点终止
				if(currCommaCount>0 && currCommaCount==prevCommaCount)
				{
					break;
				}
				prevCommaCount=currCommaCount;
			}

			//第一个循环结束循环时访问的i就是数据起始位置，所以
			//如果是带标头的CSV文件，则需要 -1，以便定位到标头内容处而不是刚好找到第一个有效数据行的位置
			fileOption.HeaderLineCount=i-1; 
			fileOption.StepCount=lines.Length-fileOption.HeaderLineCount;
			if(fileOption.HasLabel)
				fileOption.StepCount--;
				
			fileOption.ChannelCount=prevCommaCount+1;
			if(fileOption.IgnoresFirstColumn)
				fileOption.ChannelCount--;
		}

		void AnalyzeTextFile()
		{
			//determinate line pos of first data, ie. data lines
			//data lines depend on channel count, ie, channel count depend on data lines??? must assume first

			//determinate coulumn count and column width
			int row=lines.Length-2;//suppose no column header, do not use last line as it may be 0
			// The number of periods on a line is taken as the number of decimal values, one per
			// column.
			int periodCount=lines[row].Count(c=>c=='.');
			fileOption.ColumnCount=periodCount;
			if(periodCount>1) //more then 1 columns
			{
				int firstPeriodPos=lines[row].IndexOf('.');
				int secondPeriodPos=lines[row].IndexOf('.', firstPeriodPos+1);
				// Column width is the distance between the first two decimal points, e.g. "  1.234
				// 5.678" gives 10-3=7.
				fileOption.ColumnWidth=secondPeriodPos-firstPeriodPos;
			}

			//every data line consists of "ColumnCount" item.
			//determinate table pos and header count
			row=0;
			// The header ends at the first line with as many periods as the sample data line.
			for(row=0;row<lines.Length;row++)
				if(lines[row].Count(c=>c=='.')==periodCount) //number of data
					break;
			fileOption.HeaderLineCount=row;

			//determinate metadata
			//such as "step" "frequency" "channels" "startpos"
			row=0;
			for(row=0;row<fileOption.HeaderLineCount;row++)
			{
				string[] strs=lines[row].Split(new char[]{' ', '\t'}, StringSplitOptions.RemoveEmptyEntries);
				for(int i=0;i<strs.Length;i++)
				{
					double val;
					if(Double.TryParse(strs[i], out val))
					{
						// Each number in the header is classified by size alone. Above 400 is a
						// step count; above 40 up to 400 is a frequency; above 1 up to 40 is a
						// channel count. A value from 0 to 1 is a time step, so 0.01 gives 100.
						// Later numbers overwrite earlier ones of the same class.
						if(val>400)
							fileOption.StepCount=(int)val;
						else if(val>40)
							fileOption.SampleFreq=val;
						else if(val>1)
							fileOption.ChannelCount=(int)val;
						else if(val>0)
							fileOption.SampleFreq=1.0/val;
					}
				}
			}
		}

		private void ComboBoxStructure_SelectedIndexChanged(object sender, EventArgs e)
		{
			fileOption.DataForm=(DataForms)comboBoxStructure.SelectedIndex;
			SwitchControlVisible();
		}

		private void CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			string propname=((CheckBox)sender).Tag.ToString();
			PropertyInfo pi=fileOption.GetType().GetProperty(propname);
			// Every check box writes its state straight to the property named by its Tag before
			// any side effects run.
			pi.SetValue(fileOption, ((CheckBox)sender).Checked);

			switch(propname)
			{
				case "SpecifiesDetail":
					SwitchDetailControlVisible();
					break;
				case "IgnoresFirstColumn":
					// The CSV analysis derived counts with these flags applied, so toggling a flag
					// by hand shifts the matching count by one.
					if(ignoreRefresh==0 && fileOption.FileType==FileTypes.Csv)
					{
						if(((CheckBox)sender).Checked) //now ignore first column, channel count decrease
						{
							if(fileOption.ChannelCount>1)
								fileOption.ChannelCount--;
							else //如果通道数已经是1，则强制变为2
								fileOption.ChannelCount++;
						}
						else //contrary, channel count increase
							fileOption.ChannelCount++;
						textBoxChan.Text=fileOption.ChannelCount.ToString();
					}
					break;
				case "HasLabel":
					if(ignoreRefresh==0 && fileOption.FileType==FileTypes.Csv)
					{
						if(((CheckBox)sender).Checked) //now has label, step count decrease
							fileOption.StepCount--;
						else //contrary, step count increase
							fileOption.StepCount++;
						textBoxStep.Text=fileOption.StepCount.ToString();
					}
					break;
			}
		}

		private void TextBoxInt_Validating(object sender, CancelEventArgs e)
		{
			int val;
			if(Int32.TryParse(((TextBox)sender).Text, out val))
			{
				string propName=((TextBox)sender).Tag.ToString();
				switch(propName)
				{
					case "HeaderLineCount":
					case "ChannelHeaderLineCount":
						// Header counts may be zero; every other integer field must be at least 1.
						if(val<0)
							WarnTextBoxInput(sender, e, Resources.OptWarnNegative);
						break;
					default:
						if(val<1)
							WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
						break;
				}
				// A refused value is not stored.
				if(e.Cancel) return;

				PropertyInfo pi=fileOption.GetType().GetProperty(propName);
				pi.SetValue(fileOption, val);
			}
			else
				WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
		}

		private void TextBoxFactor_Validating(object sender, CancelEventArgs e)
		{
			double val;
			// Any nonzero factor is accepted, including negatives.
			if(Double.TryParse(textBoxFactor.Text, out val))
			{
				if(val==0)
				{
					WarnTextBoxInput(sender, e, Resources.OptWarnZero);
					return;
				}
				string propName=textBoxFactor.Tag.ToString();
				PropertyInfo pi=fileOption.GetType().GetProperty(propName);
				pi.SetValue(fileOption, val);
			}
			else
				WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
		}

		private void TextBoxFreq_Validating(object sender, CancelEventArgs e)
		{
			double val;
			if(Double.TryParse(textBoxFreq.Text, out val))
			{
				if(val<=0)
				{
					WarnTextBoxInput(sender, e, Resources.OptWarnZeroNegative);
					return;
				}
				string propName=textBoxFreq.Tag.ToString();
				PropertyInfo pi=fileOption.GetType().GetProperty(propName);
				pi.SetValue(fileOption, val);
			}
			else
				WarnTextBoxInput(sender, e, Resources.OptWarnNotNumeric);
		}

		void WarnTextBoxInput(object sender, CancelEventArgs e, string msg)
		{
			MessageBox.Show(msg, Resources.MsgBoxTitleWarn, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			// Cancelling the Validating event keeps focus in the text box until the input is
			// corrected.
			e.Cancel=true;
			((TextBox)sender).SelectAll();
		}

		void SwitchControlVisible()
		{
			switch(fileOption.DataForm)
			{
				case DataForms.Matrix:
					checkBoxIgnoreFirst.Visible=true;
					checkBoxDetail.Visible=false;
					checkBoxLabel.Visible=true;

					textBoxChanHeader.Visible=false;
					labelChanHeader.Visible=false;
					break;
				case DataForms.Table:
					checkBoxIgnoreFirst.Visible=false;
					checkBoxDetail.Visible=true;
					checkBoxLabel.Visible=false;

					textBoxChanHeader.Visible=true;
					labelChanHeader.Visible=true;

					break;
			}
			SwitchDetailControlVisible();
		}

		void SwitchDetailControlVisible()
		{
			// Position, width and column fields appear only for non-CSV files with detail checked,
			// whatever the data form.
			bool visible=fileOption.FileType!=FileTypes.Csv && checkBoxDetail.Checked;
			textBoxPos.Visible=visible;
			textBoxWidth.Visible=visible;
			textBoxColumn.Visible=visible;
			labelPos.Visible=visible;
			labelWidth.Visible=visible;
			labelColumn.Visible=visible;
		}

	}
}
