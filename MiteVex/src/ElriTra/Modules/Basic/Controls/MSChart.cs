/*
 * Shows a sliding time window of samples in a Windows Forms chart, with one plot column per pixel
 * of inner plot width. Draw passes samples and the window length to DrawData, which measures the
 * plot width and has CompressData2 reduce the samples into the cached column map _map under
 * _mapLock. CompressData2 either rebuilds the map or scrolls in only the columns that follow the
 * node remembered in _lastNodeId. The map is then copied out and written into the series on the
 * chart's UI thread through Invoke. GetValue picks each column's representative value according to
 * _algorithm, and the Active history in _activity decides whether gaps repeat the last value or
 * stay empty. Range and limit setters also forward to a second chart stored in ChildForm.Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;

using ElmeRo.Core.Cache;

namespace ElriTra.Modules.Basic.Controls
{
    /// <summary>
    /// A control that hosts one Chart filling its area. The chart elements exist only when Init ran
    /// at runtime, so members that touch _area or _series need a runtime instance.
    /// </summary>
    public class MSChart : Control
    {
		private Chart _chart;
		private ChartArea _area;
		private Legend _legend;
		private Series _series;

		private ContextMenuStrip _context;
		private ToolStripMenuItem _buttonAppearance;
		private ToolStripMenuItem _buttonPerformance;
		private ToolStripMenuItem _buttonAntiAliasing;
		private ToolStripMenuItem _buttonShowLegend;
		private ToolStripMenuItem _buttonShowAxisX;
		private ToolStripMenuItem _buttonShowAxisY;
		private ToolStripMenuItem _buttonShowLimit;
		private ToolStripMenuItem _buttonType;
		private ToolStripMenuItem _buttonPalette;


		private StripLine _limitCriticalUp;
		private StripLine _limitCriticalDown;
		private StripLine _limitWarningUp;
		private StripLine _limitWarningDown;
		private Title _title;

		private CustomLabel _label5;
		private CustomLabel _label4;
		private CustomLabel _label3;
		private CustomLabel _label2;
		private CustomLabel _label1;

		private const int jag = 3;

		private Guid _chartID;
		private Form _child;
		private bool _allowChild = true;
		private string _text;
		private bool _active;

		private IAsyncResult _result;
		/// <summary>
		/// Average of the whole buffer, set by Draw(TimeBuffer). Under algorithm 15 it becomes each
		/// column's Mid, which DrawData compares against Max and Min.
		/// </summary>
		private double _fullAvg = 0;
		/// <summary>
		/// Selects the reduction rule in GetValue. The default of 15 measures the spread against
		/// _fullAvg.
		/// </summary>
		private int _algorithm = 15;
		/// <summary>
		/// One Value per plot column, with the oldest column at index 0 and the newest at the end.
		/// It is read and written only inside lock(_mapLock).
		/// </summary>
		private Value[] _map;
		/// <summary>
		/// Unique id of the newest node already folded into _map. The incremental path of
		/// CompressData2 searches the incoming list for it, and a value of zero matches any node.
		/// </summary>
		private long _lastNodeId;
		private double _columnCarry;
		/// <summary>
		/// Forces CompressData2 to rebuild the map on its next call. It is set on a size change, a
		/// new window length, an Algorithm change or Recalculate, and when the anchor node is lost.
		/// </summary>
		private bool _recalculatePoints = true;
		/// <summary>
		/// Span between the first and last node at the last full rebuild, used to right-align the
		/// data.
		/// </summary>
		private TimeSpan _currentLength = TimeSpan.FromSeconds(0);
		/// <summary>
		/// Width of the displayed window. Divided by the column count it gives the time span of one
		/// column.
		/// </summary>
		private TimeSpan _requestLength = TimeSpan.FromSeconds(0);
		private object _mapLock = new object();
		/// <summary>
		/// Ключ нулевой линии.
		/// </summary>
		private bool validZero = true;
		private bool minMax = false;
		//приоритет отображения min/max
		private DateTime _mapTime = DateTime.Now;
		//крайний node, когда есть данные
		private bool _incoming = true;
		//ключ того, что данные поступают
		private List<DataActivity> _activity = new List<DataActivity>();

		/// <summary>
		/// Exposes the inner chart. Assigning it replaces only this reference, while _area, _series
		/// and the other elements keep pointing at the ones built in Init.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(true)]
		public Chart Inner
		{
			get { return _chart; }
			set { _chart = value; }
		}

		public MSChart()
		{
			// DesignMode is not yet set while a control is being constructed, so the
			// LicenseManager check is what stops the chart from being built inside the designer.
			if (!DesignMode && LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				// Resizing does not repaint the control. OnSizeChanged only marks the map for a
				// rebuild, and the next Draw call repaints.
				ResizeRedraw = false;

				Init();
			}
		}

		#region Initialize

		private void Init()
		{
			// Область отображения

			_chart = new Chart();
            // Every axis label passes through FormatNumber, which rewrites the X labels as a time
            // offset and applies FormatY to the Y labels.
            _chart.FormatNumber += FormatNumber;
            _chart.Dock = DockStyle.Fill;
			_chart.BackColor = Color.White;

			_area = new ChartArea("Main");
			_area.BackColor = Color.White;
			// Both positions are percentages of their container. GetInnerPlot multiplies them back
			// out to get the number of pixel columns.
			_area.Position = new ElementPosition(1f, 2f, 98f, 96f);
			_area.InnerPlotPosition = new ElementPosition(6f, 4f, 94f, 74f);
			
			_area.AxisX.MajorGrid.LineColor = Color.FromArgb(100, ControlPaint.Light(Color.LightGray));
			_area.AxisY.MajorGrid.LineColor = Color.FromArgb(100, ControlPaint.Light(Color.LightGray));
			_area.AxisX.MajorTickMark.LineColor = ControlPaint.Light(Color.LightGray);
			_area.AxisY.MajorTickMark.LineColor = ControlPaint.Light(Color.LightGray);

			_area.AxisX.IsLabelAutoFit = true;
			_area.AxisY.IsLabelAutoFit = true;
			_area.AxisX.IsMarginVisible = true;
			_area.AxisY.IsMarginVisible = false;
			_area.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
			_area.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
			_area.AxisX.LabelAutoFitMinFontSize = 7;
			_area.AxisX.LabelAutoFitMaxFontSize = 7;
			_area.AxisY.LabelAutoFitMinFontSize = 5;
			_area.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;
			_area.AxisX.MajorTickMark.TickMarkStyle = TickMarkStyle.OutsideArea;

			_area.AxisX.LineColor = ControlPaint.Light(Color.LightGray);
			_area.AxisY.LineColor = ControlPaint.Light(Color.LightGray);
			_area.AxisY.Enabled = AxisEnabled.Auto;
			_area.AxisX.Enabled = AxisEnabled.Auto;
			_area.AxisY.LabelStyle.IsEndLabelVisible = true;
			_area.AxisY.LabelStyle.IsStaggered = false;
			_area.AxisY.LabelStyle.TruncatedLabels = false;
			_area.AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Years;
			_area.AxisY.MajorGrid.IntervalType = DateTimeIntervalType.Auto;

			if (!AutoScale)
			{
				_area.AxisY.Maximum = Maximum;
				_area.AxisY.Minimum = Minimum;
			}

			// Легенда

			_legend = new Legend("Legend");
			_legend.DockedToChartArea = _area.Name;
			_legend.Docking = Docking.Left;
			_legend.BackColor = Color.Transparent;

			// Серия

			_series = new Series("Series");
			_series.ChartArea = _area.Name;
			// X values are column indices, not times, because DrawData and VirtualDraw add each
			// point at its column number.
			_series.ChartType = SeriesChartType.FastLine;
			_series.XValueType = ChartValueType.DateTimeOffset;
			_series.YValueType = ChartValueType.Double;
			_series.LegendText = Text;

			_chart.ChartAreas.Add(_area);
			_chart.Series.Add(_series);
			_chart.Legends.Add(_legend);

			// Линии пределов

			_limitCriticalDown = new StripLine();
			_limitCriticalDown.BackColor = Color.Firebrick;
			_limitCriticalDown.BackHatchStyle = ChartHatchStyle.LargeCheckerBoard;
			_limitCriticalDown.StripWidth = 0;
			_limitCriticalDown.BorderWidth = 0;

			_limitCriticalUp = new StripLine();
			_limitCriticalUp.BackColor = Color.Firebrick;
			_limitCriticalUp.BackHatchStyle = ChartHatchStyle.LargeCheckerBoard;
			_limitCriticalUp.StripWidth = 0;
			_limitCriticalUp.BorderWidth = 0;

			_limitWarningDown = new StripLine();
			_limitWarningDown.BackColor = Color.Gold;
			_limitWarningDown.BackHatchStyle = ChartHatchStyle.LargeCheckerBoard;
			_limitWarningDown.StripWidth = 0;
			_limitWarningDown.BorderWidth = 0;

			_limitWarningUp = new StripLine();
			_limitWarningUp.BackColor = Color.Gold;
			_limitWarningUp.BackHatchStyle = ChartHatchStyle.LargeCheckerBoard;
			_limitWarningUp.StripWidth = 0;
			_limitWarningUp.BorderWidth = 0;
			_area.AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Number;

			_area.AxisY.StripLines.Add(_limitCriticalUp);
			_area.AxisY.StripLines.Add(_limitCriticalDown);
			_area.AxisY.StripLines.Add(_limitWarningUp);
			_area.AxisY.StripLines.Add(_limitWarningDown);

			// Заголовок пределов

			_title = new Title("");
			_title.DockedToChartArea = "Main";
			_title.Alignment = ContentAlignment.TopRight;
			_title.Name = "Title1";
			_title.Text = "";
			_title.ToolTip = "";
			_chart.Titles.Add(_title);

			// The chart is docked to fill this control, so its width follows the control's width
			// and therefore sets the column count.
			Controls.Add(_chart);

			// Создание нестандартных элементов оси X

			InitCustomLabels();
		}

		/// <summary> Создает пользовательские элементы для оси X. </summary>
		private void InitCustomLabels()
		{
			// UpdateCustomLabels reads these labels back by index 0 to 4, so this order fixes
			// which label sits at which position.
			_label1 = _area.AxisX.CustomLabels.Add(0, 10, "0");
			_label2 = _area.AxisX.CustomLabels.Add(0, 10, "30");
			_label3 = _area.AxisX.CustomLabels.Add(0, 10, "60");
			_label4 = _area.AxisX.CustomLabels.Add(0, 10, "90");
			_label5 = _area.AxisX.CustomLabels.Add(0, 10, "120");
		}

		#endregion 

		#region Functionals

		/// <summary> Отрисовывает входящие данные. </summary>
		private void DrawData(List<DataNode> list)
		{
			// DrawData connects the data path: GetInnerPlot gives the column count, CompressData2
			// fills values, and the delegate below replaces the series points on the UI thread.
			int pixels;
            List<Value> values;
            TimeSpan length;
            DrawList draw = null;

			try
			{
				// A hidden or zero-width chart skips the whole draw, which also leaves _map
				// untouched until the next visible call.
				if (_chart.Visible && _chart.Width > 0)
				{
					pixels = GetInnerPlot();
                    _series.LegendText = Text;

                    if (list.Count > 0 && pixels > 0)
					{
                        values = new List<Value>();
						// A false result means the map did not change, so the series is left as it
						// is and HasNewData reports false.
						if (CompressData2(pixels, list, ref values))
						{
							HasNewData = true;
							length = list[list.Count - 1].Time - list[0].Time;

							// This delegate runs on the chart's UI thread through Invoke.
							// SuspendUpdates and ResumeUpdates make the clear and the refill
							// repaint once instead of once per point.
							draw = delegate (List<Value> columns, TimeSpan interval)
							{
								try
								{
									_series.Points.SuspendUpdates();
									_series.Points.Clear();
									// With validZero set, two points share each column index.
									// Because the axis is indexed, they draw a vertical stroke
									// inside the column.
									_series.YValuesPerPoint = (validZero) ? 2 : 1;

									for (int i = 0; i < columns.Count; i++)
									{
										double pos = i;
										Value value = columns[i];

										// A value beyond the decimal range makes the whole draw
										// give up; the catch below logs it and the finally resumes
										// the series.
										if (value.Invalid)
										{
											throw new Exception();
										}

										if (validZero)
										{
											// The column crosses its Mid on both sides. The stroke
											// starts at the end nearer the previous point so the
											// line joins without a backtrack: for example, a
											// previous point of 5 with Max 4 and Min 1 adds 4 and
											// then 1.
											if (value.Both)
											{
												if (i > 0)
												{
													double last = _series.Points[_series.Points.Count - 1].YValues[0];

													if (last >= columns[i].Max)
													{
														_series.Points.AddXY(pos, ConvertValue(columns[i].Max));
														_series.Points.AddXY(pos, ConvertValue(columns[i].Min));
													}
													else
													{
														_series.Points.AddXY(pos, ConvertValue(columns[i].Min));
														_series.Points.AddXY(pos, ConvertValue(columns[i].Max));
													}
												}
												else
												{
													_series.Points.AddXY(pos, ConvertValue(columns[i].Max));
													_series.Points.AddXY(pos, ConvertValue(columns[i].Min));
												}
											}
											else
											{
												// Only one side of Mid was exceeded, so that extreme
												// is repeated. An empty column has NaN everywhere,
												// all comparisons fail, and its NaN Data is added
												// twice.
												if (value.IsAbove)
												{
													_series.Points.AddXY(pos, ConvertValue(columns[i].Max));
													_series.Points.AddXY(pos, ConvertValue(columns[i].Max));
												}
												else if (value.IsBelow)
												{
													_series.Points.AddXY(pos, ConvertValue(columns[i].Min));
													_series.Points.AddXY(pos, ConvertValue(columns[i].Min));
												}
												else
												{
													_series.Points.AddXY(pos, ConvertValue(columns[i].Data));
													_series.Points.AddXY(pos, ConvertValue(columns[i].Data));
												}
											}
										}
										else
										{
											// Without validZero each column contributes a single
											// point holding its Data value.
											_series.Points.AddXY(pos, ConvertValue(value.Data));
										}
									}

									UpdateCustomLabels();
								}
								catch (Exception e)
								{
									Console.WriteLine("[E] [Chart] {0} ({1}).", e.Message, e.ToString());
								}
								finally
								{
									_series.Points.ResumeUpdates();
								}
							};

							// Invoke blocks the calling thread until the series refill on the UI
							// thread has finished.
							_chart.Invoke(draw, values, length);
						}
						else
						{
							HasNewData = false;
						}
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[E] [Chart] {0} ({1}).", e.Message, e.ToString());
			}
		}

		private void DrawLsit()
		{
		}

		/// <summary> Обновляет текст и позиции пользовательских меток X. </summary>
		private void UpdateCustomLabels()
		{
			// Two decimals is the default for Y labels. FormatNumber replaces the text when
			// FormatY is set.
			_area.AxisY.LabelStyle.Format = "0.00";

			_label1 = _area.AxisX.CustomLabels[0];
			_label2 = _area.AxisX.CustomLabels[1];
			_label3 = _area.AxisX.CustomLabels[2];
			_label4 = _area.AxisX.CustomLabels[3];
			_label5 = _area.AxisX.CustomLabels[4];

			// UpdateData sets IsXValueIndexed, so the axis counts points rather than X values.
			// With two points per column the right edge sits at twice the pixel count.
			double xEnd = GetInnerPlot() * ( (validZero) ? 2 : 1 );

			if (!double.IsNaN(xEnd))
			{
				// Each label spans this many axis units on each side of its anchor point.
				double halfWidth = 35;

				// The labels run from the right edge, which is the newest data labelled "0", to
				// the left edge, which shows the full window. For example, a 120 s window gives
				// 00:30, 01:00, 01:30 and 02:00 from right to left.
				_label1.FromPosition = xEnd - halfWidth;
				_label1.ToPosition = xEnd + halfWidth /1.75;

				_label2.FromPosition = xEnd * 0.75 - halfWidth;
				_label2.ToPosition = xEnd * 0.75 + halfWidth;

				_label3.FromPosition = xEnd * 0.5 - halfWidth;
				_label3.ToPosition = xEnd * 0.5 + halfWidth;

				_label4.FromPosition = xEnd * 0.25 - halfWidth;
				_label4.ToPosition = xEnd * 0.25 + halfWidth;

				_label5.FromPosition = xEnd * 0.0 - halfWidth;
				_label5.ToPosition = xEnd * 0.0 + halfWidth;

				_label1.GridTicks = _label2.GridTicks = _label3.GridTicks = _label4.GridTicks = GridTickTypes.All;

				// The window is rounded to whole seconds before it is split into quarters, so the
				// label texts show whole seconds.
				TimeSpan window = TimeSpan.FromSeconds(Math.Round(_requestLength.TotalSeconds));
				TimeSpan labelTime;

				labelTime = TimeSpan.FromSeconds(window.TotalSeconds * 0.25);
				_label2.Text = string.Format("{0}:{1}", labelTime.Minutes.ToString("00"), labelTime.Seconds.ToString("00"));
				labelTime = TimeSpan.FromSeconds(window.TotalSeconds * 0.50);
				_label3.Text = string.Format("{0}:{1}", labelTime.Minutes.ToString("00"), labelTime.Seconds.ToString("00"));
				labelTime = TimeSpan.FromSeconds(window.TotalSeconds * 0.75);
				_label4.Text = string.Format("{0}:{1}", labelTime.Minutes.ToString("00"), labelTime.Seconds.ToString("00"));
				labelTime = TimeSpan.FromSeconds(window.TotalSeconds * 1.0);
				_label5.Text = string.Format("{0}:{1}", labelTime.Minutes.ToString("00"), labelTime.Seconds.ToString("00"));
				_label1.Text = "0";
			}
		}

		/// <summary>
		/// Averages nodes into count columns by node index rather than by time. The X value of each
		/// column is the time of its first node as an OLE date.
		/// </summary>
		private void CompressData1(int count, List<DataNode> nodes, ref List<double> valuesX, ref List<double> valuesY)
		{
			// nodesPerColumn is the number of nodes per output column, e.g. 1000 nodes over 400
			// columns gives 2.5, and the fraction carries over into pendingNodes.
			double nodesPerColumn = nodes.Count / (double)(count);
			double pendingNodes = 0;
			double avgdiff = 0;
			int startIndex = 0;

			for (int column = 0; column < count; column++)
			{
				avgdiff += nodesPerColumn;
				pendingNodes += nodesPerColumn;

				bool hasValue = false;
				DateTime time = nodes[startIndex].Time;
				double total = 0;
				double max = double.MinValue;
				double min = double.MaxValue;
				int taken = 0;

				// Only whole nodes are taken. With 2.5 nodes per column, the first column takes 2
				// nodes and leaves 0.5 pending, and the second column then has 3.0 pending and
				// takes 3.
				while (pendingNodes >= 1)
				{
					double value = nodes[startIndex + taken].Value;

					total += value;

					if (value >= max)
					{
						max = value;
					}

					if (value <= min)
					{
						min = value;
					}

					taken++;
					pendingNodes -= 1;
					hasValue = true;
				}

				// A column that receives no whole node adds nothing. With 200 nodes over 400
				// columns, only every second column produces a point, so the output lists can be
				// shorter than count.
				if (hasValue)
				{
					double average = Math.Round(total / taken, 4);

					startIndex = startIndex + taken;

					valuesY.Add(average);

					valuesX.Add(time.ToOADate());
				}
			}
		}

		/// <summary>
		/// Marshals itself onto the UI thread, then applies the runtime chart settings once a
		/// handle exists. Reload, which OnHandleCreated calls, reaches it.
		/// </summary>
		private void UpdateData()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(UpdateData));
			}
			else
			{
				if (IsHandleCreated)
				{
					_chart.AntiAliasing = AntiAliasingStyles.Text;
					_legend.Enabled = true;
					_area.AxisX.Enabled = AxisEnabled.Auto;
					_area.AxisY.Enabled = AxisEnabled.Auto;
					// Indexed X values place points by their order in the series, which is what
					// the label positions in UpdateCustomLabels assume.
					_series.IsXValueIndexed = true;
					_area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
				}
			}
		}

		#endregion

		#region Size logic

		private void SetIntervalXSmall()
		{
			_area.AxisX.LabelStyle.Format = "HH:mm:ss";
		}

		private void SetIntervalXLarge()
		{
			_area.AxisX.LabelStyle.Format = "HH:mm";
		}

		/// <summary>
		/// For the X axis, the label value is read as an OLE date and shown as minutes and seconds
		/// before the last point's X. A difference with zero minutes and zero seconds prints "0".
		/// </summary>
		void FormatNumber(object sender, FormatNumberEventArgs e)
		{
			DateTime point1;
			DateTime point2;
			TimeSpan delta;

			if (object.ReferenceEquals(sender, _area.AxisX))
			{
				point1 = DateTime.FromOADate(e.Value);
				// Reads the last series point, so it relies on the series holding at least one
				// point when the labels are formatted.
				point2 = DateTime.FromOADate(_series.Points[_series.Points.Count - 1].XValue);
				delta = point2 - point1;

				if (delta.Minutes != 0 || delta.Seconds != 0)
				{
					e.LocalizedValue = string.Format("{0}:{1}", delta.Minutes.ToString("00"), delta.Seconds.ToString("00"));
				} else
				{
					e.LocalizedValue = "0";
				}
			}
			else if (object.ReferenceEquals(sender, _area.AxisY))
			{
				// Without FormatY the Y text keeps the chart's own formatting of the "0.00" format
				// set in UpdateCustomLabels.
				if (HasFormatY)
				{
					e.LocalizedValue = e.Value.ToString(FormatY);
				}
			}
		}

		/// <summary>
		/// Computes the pixel width of the inner plot: chart width × area width % × inner plot
		/// width %, minus 2. For example, a 1000 px chart gives 1000/100×98/100×94 = 921.2,
		/// truncated to 921, then 919. Before the control is created it returns 0, which makes
		/// DrawData skip and RefreshRate fall back to its default.
		/// </summary>
		private int GetInnerPlot()
		{
			if (Created)
			{
				return (int)(_chart.Width / 100d * _area.Position.Width / 100d * _area.InnerPlotPosition.Width) - 2;
			}

			return 0;
		}

		#endregion

		#region Protected members

		protected override void OnSizeChanged(EventArgs e)
		{
			// The column count depends on the width, so a resize forces a full rebuild on the next
			// draw.
			_recalculatePoints = true;

			base.OnSizeChanged(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			if (!DesignMode && LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				// Reload applies the runtime chart settings now that a handle exists for
				// UpdateData to run on.
				Reload();
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			try
			{
				// Clearing Tag before disposing makes ChildChart return null for the disposed
				// form. Any exception here is swallowed so the base handler still runs.
				if (ChildForm != null)
				{
					ChildForm.Tag = null;
					ChildForm.Dispose();
					ChildForm = null;
				}
			}
			catch { };

			base.OnHandleDestroyed(e);
		}

		#endregion

		/// <summary>
		/// Each plotted Y value passes through this protected hook, which returns its input
		/// unchanged.
		/// </summary>
		protected double ConvertValue(double input)
		{
			return input;
		}

		#region Public methods

		public void SetRange(bool auto, double maximum, double minimum)
		{
			// The AutoScale setter ignores its value. With auto, both bounds become NaN, which the
			// chart treats as automatic scaling.
			AutoScale = auto;

			if (auto)
			{
				Maximum = double.NaN;
				Minimum = double.NaN;
			}
			else
			{
				Maximum = maximum;
				Minimum = minimum;
			}
		}

		public void SetRange(bool autoMax, bool autoMin, double maximum, double minimum)
		{
			// Each bound is automatic on its own, either when its flag is set or when the value is
			// NaN. The child chart receives the original arguments and applies the same rule.
			Maximum = (autoMax || double.IsNaN(maximum)) ? double.NaN : maximum;
			Minimum = (autoMin || double.IsNaN(minimum)) ? double.NaN : minimum;

			if (ChildChart != null)
			{
				ChildChart.SetRange(autoMax, autoMin, maximum, minimum);
			}
		}

		public void SetLimitationCritical(double top, double bottom)
		{
			bool enabled = true;

			// A NaN limit sets the strip width to 0 so that limit is hidden. Any other value draws
			// a 0.01-wide strip starting at that value on the Y axis.
			_limitCriticalDown.StripWidth = (enabled && !double.IsNaN(bottom)) ? 0.01 : 0;
			_limitCriticalUp.StripWidth = (enabled && !double.IsNaN(top)) ? 0.01 : 0;
			_limitCriticalUp.IntervalOffsetType = DateTimeIntervalType.Number;
			_limitCriticalDown.IntervalOffsetType = DateTimeIntervalType.Number;
			_limitCriticalUp.StripWidthType = DateTimeIntervalType.Number;

			if (enabled)
			{
				_limitCriticalUp.IntervalOffset = top;
				_limitCriticalDown.IntervalOffset = bottom;
			}

			if (ChildChart != null)
			{
				ChildChart.SetLimitationCritical(top, bottom);
			}
		}

		public void SetLimitationWarning(double top, double bottom)
		{
			bool enabled = true;

			// Follows the same rule as the critical limits: NaN hides a side, and any other value
			// becomes a thin strip at that offset.
			_limitWarningDown.StripWidth = (enabled && !double.IsNaN(bottom)) ? 0.01 : 0;
			_limitWarningUp.StripWidth = (enabled && !double.IsNaN(top)) ? 0.01 : 0;
			_limitWarningUp.IntervalOffsetType = DateTimeIntervalType.Number;
			_limitWarningDown.IntervalOffsetType = DateTimeIntervalType.Number;
			_limitWarningUp.StripWidthType = DateTimeIntervalType.Number;

			if (enabled)
			{
				_limitWarningUp.IntervalOffset = top;
				_limitWarningDown.IntervalOffset = bottom;
			}
			else
			{
				_limitWarningUp.IntervalOffset = Int16.MaxValue;
				_limitWarningDown.IntervalOffset = Int16.MinValue;
			}

			if (ChildChart != null)
			{
				ChildChart.SetLimitationWarning(top, bottom);
			}
		}

		public void Draw(TimeBuffer buffer)
		{
			if (buffer != null)
			{
				// The buffer average is stored before drawing so that columns built under
				// algorithm 15 use the current buffer's mean as their Mid.
				_fullAvg = buffer.Avg;
                Draw(buffer.GetRawData(true), buffer.Length);
			}
		}

		public void Draw(List<DataNode> list, TimeSpan length)
		{
			// A new window length changes the time span of each column, so the old map cannot be
			// extended and must be rebuilt.
			if (_requestLength != length)
			{
				_recalculatePoints = true;
			}

			_requestLength = length;

			// The draw is dropped while IsWorking reports a pending operation or before the handle
			// exists, because DrawData invokes onto the UI thread.
			if (!IsWorking && IsHandleCreated)
			{
				_text = Text;
				try
				{
					DrawData(list);
				}
				catch(Exception e)
				{
					Console.WriteLine("[E] [Chart] {0} ({1}).", e.Message, e.ToString());
				}
			}
		}

		public void Reload()
		{
			UpdateData();
		}

		public void Recalculate()
		{
			_recalculatePoints = true;
		}

		public void Test()
		{
			// Fills every column with a fixed stroke from 0.2 to 0.5, two points per column,
			// independent of any data.
			_series.Points.Clear();
			_series.YValuesPerPoint = 2;

			int innerPlot = GetInnerPlot();

			for (int i = 0; i < innerPlot; i++)
			{
				_series.Points.AddXY(i, 0.2);
				_series.Points.AddXY(i, 0.5);
			}
		}

		/// <summary>
		/// Lists the seven chart types offered for the series, with FastLine, the type set in Init,
		/// first.
		/// </summary>
		public static SeriesChartType[] GetChartTypes()
		{
			return (
				new List<SeriesChartType>
				{ 
					SeriesChartType.FastLine,
					SeriesChartType.Area,
					SeriesChartType.SplineArea,
					SeriesChartType.Line,
					SeriesChartType.Spline,
					SeriesChartType.Range,
					SeriesChartType.SplineRange
				}
			).ToArray();
		}

		#endregion

		#region Public properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNewData { get; set; }

		/// <summary>
		/// A new value forces a rebuild only when it differs from the current one, because every
		/// column must be recomputed with the new rule.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Algorithm
		{
			get { return _algorithm; }
			set
			{
				if (_algorithm != value)
				{
					_algorithm = value;
					_recalculatePoints = true;
				}
			}
		}

		/// <summary>
		/// Reports true only while a stored asynchronous result exists and is not completed. With
		/// no result it is false, and Draw then proceeds.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsWorking
		{
			get
			{
				if (_result != null)
				{
					return !_result.IsCompleted;
				}

				return false;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Guid ChartID
		{
			get { return _chartID; }
			set { _chartID = value; }
		}

		/// <summary>
		/// The getter is fixed at true and the setter discards its value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool AutoScale
		{
			get { return true; }
			set { }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Maximum
		{
			get { return _area.AxisY.Maximum; }
			set { _area.AxisY.Maximum = value; }
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double Minimum
		{
			get { return _area.AxisY.Minimum; }
			set { _area.AxisY.Minimum = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool AllowChild
		{
			get { return _allowChild; }
			set { _allowChild = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Form ChildForm
		{
			get { return _child; }
			set { _child = value; }
		}

		/// <summary>
		/// Casts ChildForm.Tag to MSChart, so the Tag must hold an MSChart or be null.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public MSChart ChildChart
		{
			get
			{
				if (HasChildForm)
				{
					return (MSChart)ChildForm.Tag;
				}

				return null;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasChildForm
		{
			get { return ChildForm != null; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FormatY { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool HasFormatY
		{
			get { return !string.IsNullOrEmpty(FormatY); }
		}

		/// <summary>
		/// Milliseconds per column. For example, a 120 s window over 600 columns gives 200 ms. It
		/// returns 1000 when the width or the window is not yet known.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public int RefreshRate
		{
			get
			{
				int defaultRate = 1000;
				TimeSpan window = _requestLength;

				int innerPlot = GetInnerPlot();

				if (innerPlot > 0 && window.TotalSeconds > 0)
				{
					double secondsPerColumn = window.TotalSeconds / innerPlot;
					return (int)(TimeSpan.FromSeconds(secondsPerColumn).TotalMilliseconds);
				}

				return defaultRate;
			}
		}

		/// <summary>
		/// Each change is appended to _activity with the current time for WasActive. The very first
		/// change also adds an entry at midnight today with the same state, so the whole day before
		/// it reads as that state.
		/// </summary>
		public bool Active
		{
			get { return _active; }
			set
			{
				if (_active != value)
				{
					if (_activity.Count == 0)
					{
						_activity.Add(new DataActivity { Date = DateTime.Today, Value = value});
					}

					_activity.Add(new DataActivity { Date = DateTime.Now, Value = value});
					_mapTime = DateTime.Now;
				}

				_active = value;
			}
		}

		#endregion

		#region Extra

		/// <summary>
		/// Scans the history from newest to oldest and returns the state of the latest entry at or
		/// before date. Dates before the first entry, or an empty history, count as inactive.
		/// </summary>
		private bool WasActive(DateTime date)
		{
			for (int i = _activity.Count - 1; i >= 0; i--)
			{
				if (date >= _activity[i].Date)
				{
					return _activity[i].Value;
				}
			}

			return false;
		}

		/// <summary>
		/// Reduces nodes into count columns, each columnSpan = window / count long; for example,
		/// 120 s over 600 columns gives 0.2 s. It returns true when the map changed. Either way it
		/// copies the map into values while still holding the lock.
		/// </summary>
		private bool CompressData2(int count, List<DataNode> nodes, ref List<Value> values)
		{
			bool result = false;
			TimeSpan columnSpan = TimeSpan.FromSeconds(_requestLength.TotalSeconds / count);

			lock (_mapLock)
			{
				// Full rebuild when the width changed, a recalculation was requested, or no map
				// exists yet; otherwise only the new samples since the node with id _lastNodeId are
				// appended.
				if (_map == null || _map.Length != count || _recalculatePoints)
				{
					_map = new Value[count];

					for (int i = 0; i < _map.Length; i++)
					{
						_map[i] = Value.Empty;
					}

					// Needs at least one node, which DrawData guarantees. The early break in the
					// column scan relies on nodes arriving in ascending time order.
					_currentLength = nodes[nodes.Count - 1].Time - nodes[0].Time;

					// Right-aligns the data. For example, 60 s of data in a 120 s window over 600
					// columns fills 300 columns, so the first data column is 300. Data longer than
					// the window clamps the first column to 0.
					int filledColumns = (int)Math.Round(_currentLength.TotalSeconds / _requestLength.TotalSeconds * count);
					int firstColumn = count - filledColumns;
					int emptyRun = 0;
					DateTime firstTime = nodes[0].Time;

					if (firstColumn < 0)
					{
						firstColumn = 0;
					}

					// Columns are measured from the first node's time. Each column collects the
					// nodes whose offset falls in [offset, extent).
					for (int i = firstColumn; i < _map.Length; i++)
					{
						double total = 0;
						double max = double.MinValue;
						double min = double.MaxValue;
						double avg = 0;
						int sampleCount = 0;
						TimeSpan offset = TimeSpan.FromSeconds(columnSpan.TotalSeconds * (i - firstColumn));
						TimeSpan extent = TimeSpan.FromSeconds(columnSpan.TotalSeconds * (i - firstColumn)) + columnSpan;
						DateTime date = DateTime.MinValue;

						List<double> points = new List<double>();

						for (int j = 0; j < nodes.Count; j++)
						{
							DataNode node = nodes[j];

							TimeSpan time = node.Time - firstTime;

							if (time >= offset && time < extent)
							{
								if (node.Value > max)
								{
									max = node.Value;
								}

								if (node.Value < min)
								{
									min = node.Value;
								}

								points.Add(node.Value);

								avg += node.Average;
								total += node.Value;
								sampleCount++;

								if (date == DateTime.MinValue)
								{
									date = node.Time;
								}
							}
							else if (time > extent)
							{
								break;
							}
						}

						if (sampleCount > 0)
						{
							// The column index is passed as offset so algorithm 14 can compare
							// against the columns just before it. Algorithm 15 stores _fullAvg as
							// Mid, and every other algorithm stores 0.
							_map[i] = new Value(GetValue(total, sampleCount, i, points, ref max, ref min, avg / sampleCount), max, min, (_algorithm == 15) ? _fullAvg : 0);
							max = double.MinValue;
							min = double.MaxValue;
							avg = 0;
						
							// Fills the run of empty columns just before this one. Where the
							// source was active at that time, each column copies the column before
							// the run; otherwise it stays empty. For example, with emptyRun 2 at i
							// = 10, columns 9 and 8 take column 7's value.
							for (int i2 = 0; i2 < emptyRun; i2++)
							{
								DateTime gapTime = date - TimeSpan.FromSeconds(columnSpan.TotalSeconds * i2);

								if (WasActive(gapTime))
								{
									_map[i - i2 - 1] = _map[i - emptyRun - 1];
								}
								else
								{
									_map[i - i2 - 1] = Value.Empty;
								}

								result = true;
							}

							points.Clear();
							emptyRun = 0;
						}
						else
						{
							emptyRun++;
						}
					}

					// Columns still empty at the right end are moved to the left: the map is
					// shifted right by emptyRun and the front is cleared, so the newest data stays at
					// the right edge.
					if (emptyRun > 0)
					{
						System.Array.Copy(_map, 0, _map, emptyRun, _map.Length - emptyRun);

						for (int i = 0; i < emptyRun; i++)
						{
							_map[i] = Value.Empty;
						}

						result = true;
					}

					// Remembering the newest node lets the next call fold in only the nodes that
					// came after it.
					_lastNodeId = nodes[nodes.Count - 1].GetUnique();
					_recalculatePoints = false;

					// No data has come in since _mapTime: the map is shifted left by the idle time,
					// and the last known value is then held to the right edge for the periods when
					// the source was active.
					if (!_incoming)
					{
						DateTime last = nodes[nodes.Count - 1].Time;
						TimeSpan delta = _mapTime - last;
						// Converts the idle time into whole columns, minus one. For example, 5 s
						// since the last node with 0.2 s columns shifts the map left by 24
						// columns.
						int idleColumns = (int)Math.Round(delta.TotalSeconds / columnSpan.TotalSeconds) - 1;

						Value[] copy = new Value[count];

						for (int k = 0; k < copy.Length; k++)
						{
							copy[k] = Value.Empty;
						}

						// When the idle time reaches the full width, nothing is copied and the map
						// stays empty.
						if (idleColumns > 0 && idleColumns < _map.Length)
						{
							System.Array.Copy(_map, idleColumns, copy, 0, _map.Length - idleColumns);
						}

						_map = copy;

						int lastFilled = _map.Length - 1;
						bool hasValue = false;
						Value found = Value.Empty;

						// Finds the rightmost column that holds real data, which is the value to
						// hold forward.
						while (lastFilled >= 0)
						{
							found = _map[lastFilled];

							if (!double.IsNaN(found.Data))
							{
								hasValue = true;
								break;
							}

							lastFilled--;
						}

						if (hasValue)
						{
							for (int i4 = lastFilled; i4 < _map.Length; i4++)
							{
								// Each column's wall-clock time is taken as the window start (now
								// − window) plus the column's index times columnSpan.
								DateTime point = DateTime.Now - _requestLength + TimeSpan.FromSeconds(columnSpan.TotalSeconds * i4);

								if (WasActive(point))
								{
									_map[i4] = found;
								}
								else
								{
									_map[i4] = Value.Empty;
								}
							}
						}

						result = true;

						_mapTime = DateTime.Now;
					}
				}
				else
				{
					bool anchorFound = false;
					bool applyChanges = false;
					int anchorIndex = 0;
					int shiftedColumns = 0;

					// Searches from the newest node back for the anchor, the node last folded in.
					for (int i = nodes.Count - 1; i >= 0; i--)
					{
						DataNode node = nodes[i];
						long unique = node.GetUnique();

						// A _lastNodeId of zero matches any node, so the newest node becomes the anchor.
						if (unique == _lastNodeId || _lastNodeId == 0)
						{
							anchorFound = true;

							// More than one column of new data has arrived since the anchor, so
							// the nodes after it are folded in. With less than one column, changes
							// are applied only while Active.
							if (nodes[nodes.Count - 1].Time - node.Time > columnSpan)
							{
								applyChanges = true;
								anchorIndex = i;
							}
							else
							{
								if (!Active)
								{
									_lastNodeId = 0;
									applyChanges = false;
								} else
								{
									applyChanges = true;
								}

								_lastNodeId = unique;
								anchorIndex = i;
							}

							break;
						}
					}

					// A lost anchor, for example when the buffer no longer holds that node, makes
					// the next call rebuild the map.
					if (anchorFound)
					{
						_incoming = true;

						if (applyChanges)
						{
							double total = 0;
							double max = double.MinValue;
							double min = double.MaxValue;
							double avg = 0;
							int sampleCount = 0;
							DateTime date = nodes[anchorIndex].Time;

							List<double> points = new List<double>();

							// Walks the nodes after the anchor and accumulates those within one
							// column span of date. The first node beyond that span closes the
							// column, shifts it into the right end of the map, and its time starts
							// the next column.
							for (int i = anchorIndex + 1; i < nodes.Count; i++)
							{
								DataNode node = nodes[i];

								TimeSpan time = node.Time - date;

								if (time < columnSpan)
								{
									total += node.Value;
									avg += node.Average;

									if (node.Value > max)
									{
										max = node.Value;
									}

									if (node.Value < min)
									{
										min = node.Value;
									}

									points.Add(node.Value);

									sampleCount++;
								}
								else
								{
									double columnValue = 0;

									// No samples lie between the column start and this node, so
									// the node's own value fills the column.
									if (sampleCount == 0)
									{
										// _columnCarry carries the fractional column over between calls,
										// so rounding does not make the time axis drift; extraColumns is
										// the number of columns this gap spans.
										double columns = time.TotalSeconds / columnSpan.TotalSeconds + _columnCarry;
										// For example, a 0.5 s gap with 0.2 s columns and a carry
										// of 0 gives 2.5 columns, so extraColumns is 1 and the
										// carry becomes 1.5.
										int extraColumns = (int)columns - 1;
										_columnCarry = columns - extraColumns;

										columnValue = node.Value;

										// The sentinels are still in place because nothing was
										// accumulated, so the extremes collapse to the column
										// value.
										if ((max == double.MinValue) || (min == double.MaxValue))
										{
											max = columnValue;
											min = columnValue;
										}

										// Gap columns are built with Mid 0, unlike the sampled
										// columns, which use _fullAvg under algorithm 15.
										Value gapValue = new Value(columnValue, max, min);

										// A gap wider than one column repeats the same value extraColumns
										// times, so the map keeps pace with real time.
										if (extraColumns > 0)
										{
											for (int i2 = 0; i2 < extraColumns; i2++)
											{
												System.Array.Copy(_map, 1, _map, 0, _map.Length - 1);
												_map[_map.Length - 1] = gapValue;
												shiftedColumns++;
											}
										}
										else
										{
											// A gap of less than two columns still shifts in
											// exactly one column.
											System.Array.Copy(_map, 1, _map, 0, _map.Length - 1);
											_map[_map.Length - 1] = gapValue;
											shiftedColumns++;
										}
									}
									else
									{
										double columns = time.TotalSeconds / columnSpan.TotalSeconds + _columnCarry;
										int extraColumns = (int)columns - 1;
										_columnCarry = columns - extraColumns;

										// The newest map index is passed as offset, so algorithm
										// 14 compares against the last columns already in the map.
										columnValue = GetValue(total, sampleCount, _map.Length - 1, points, ref max, ref min, avg / sampleCount);

										if ((max == double.MinValue) || (min == double.MaxValue))
										{
											max = columnValue;
											min = columnValue;
										}

										if (extraColumns > 0)
										{
											for (int i2 = 0; i2 < extraColumns; i2++)
											{
												System.Array.Copy(_map, 1, _map, 0, _map.Length - 1);
												_map[_map.Length - 1] = new Value(columnValue, max, min, (_algorithm == 15) ? _fullAvg : 0);
												shiftedColumns++;
											}
										}
										else
										{
											System.Array.Copy(_map, 1, _map, 0, _map.Length - 1);
											_map[_map.Length - 1] = new Value(columnValue, max, min, (_algorithm == 15) ? _fullAvg : 0);

											shiftedColumns++;
										}

										// Stepping i back makes the loop visit the closing node
										// again. With date now equal to that node's time, it falls
										// into the new column and is counted there.
										if (sampleCount == 1)
										{
											i--;
										}
									}

									points.Clear();

									// The closing node becomes the new anchor and column start.
									// Pushing _mapTime one span ahead delays the empty scroll-in
									// below.
									_lastNodeId = node.GetUnique();
									date = node.Time;
									max = double.MinValue;
									min = double.MaxValue;
									avg = 0;
									total = 0;
									sampleCount = 0;

									_mapTime = DateTime.Now + columnSpan;
								}
							}
						}
					}
					else
					{
						_recalculatePoints = true;
					}

					// At least one real column arrived, so the idle scroll is not needed and the
					// result reports a change.
					if (shiftedColumns > 0)
					{
						_mapTime = DateTime.Now + columnSpan;
						_incoming = true;

						result = true;
					}

					// When no new columns arrived, empty columns are scrolled in for each column
					// of wall-clock time since _mapTime, and while the source was active the last
					// real value is held out to the right edge.
					if (!anchorFound || shiftedColumns == 0)
					{
						DateTime now = DateTime.Now;

						// Advances one column for each span that _mapTime lags behind now. For
						// example, 1.0 s behind with 0.2 s columns runs four times and stops once
						// the lag is no longer greater than 0.2 s.
						while (now - _mapTime > columnSpan)
						{
							result = true;
							_mapTime += columnSpan;
							System.Array.Copy(_map, 1, _map, 0, _map.Length - 1);
							_map[_map.Length - 1] = Value.Empty;
							Value last = Value.Empty;

							for (int i = _map.Length - 1; i >= 0; i--)
							{
								// Activity is checked at _mapTime, which is the same for every i.
								// When the source was inactive, the newest column stays empty.
								bool active = WasActive(_mapTime);

								if (i < 0 || active == false)
								{
									break;
								}

								// Copies the rightmost real value over every column to its right,
								// so the line is held out to the right edge.
								if (!double.IsNaN(_map[i].Data))
								{
									last = _map[i];

									for (int j = i; j < _map.Length; j++)
									{
										_map[j] = last;
									}

									break;
								}
							}

							// Marks the data as stalled, so the next full rebuild applies the idle
							// shift.
							_incoming = false;
						}
					}
				}

				for (int j = 0; j < count; j++)
				{
					values.Add(_map[j]);
				}
			}

			return result;
		}

		private double GetValue(double total, int count, int offset, List<double> points, ref double max, ref double min, double masterAvg)
		{
			// Arithmetic mean of the column. It is the result for algorithm 0 and the fallback for
			// any algorithm with no branch below.
			double mean = total / count;

			if (_algorithm == 0)
			{
				return mean;
			}

			double result = mean;

			// Returns whichever extreme lies farther from the reference. For example, with
			// reference 0 (algorithm 2), Max 3 and Min −5 give distances 3 and 5, so the result is
			// −5. A tie returns Max when the mean is positive and Min otherwise.
			if (_algorithm == 1 || _algorithm == 2 || _algorithm == 3 
                || _algorithm == 15)
            {
                double reference = 0;

                if (_algorithm == 1)
                {
                    reference = mean;
                }

                if (_algorithm == 2)
                {
                    reference = 0;
                }

                if (_algorithm == 3)
                {
                    // The midrange is equally far from both extremes apart from rounding, so under
                    // algorithm 3 the sign of the mean usually decides.
                    reference = (max + min) / 2;
                }

                if (_algorithm == 15)
                {
                    reference = masterAvg;
                }

                double top = Math.Abs(reference - max);
                double bottom = Math.Abs(reference - min);

                if (top != bottom)
                {
                    if (top > bottom)
                    {
                        result = max;
                    }
                    else
                    {
                        result = min;
                    }
                } else
                {
                    if (mean > 0)
                    {
                        result = max;
                    }
                    else
                    {
                        result = min;
                    }
                }
            }

			if (_algorithm == 4)
			{
				// Geometric mean. A negative product under a fractional root gives NaN through
				// Math.Pow.
				double product = 1;

				foreach (double d in points)
				{
					product *= d;
				}

				product = Math.Pow(product, 1d / points.Count);

				result = product;
			}
			
			if (_algorithm == 5)
			{
				// Harmonic mean: count divided by the sum of reciprocals.
				double reciprocalSum = 0;

				foreach (double d in points)
				{
					reciprocalSum += 1 / d;
				}

				reciprocalSum = points.Count / reciprocalSum;

				result = reciprocalSum;
			}

			if (_algorithm == 6)
			{
				// Follows the same farther-extreme rule as algorithms 1 to 3, with the harmonic
				// mean as the reference.
				double reciprocalSum = 0;

				foreach (double d in points)
				{
					reciprocalSum += 1 / d;
				}

				double reference = points.Count / reciprocalSum;

				double top = Math.Abs(reference - max);
				double bottom = Math.Abs(reference - min);

				if (top != bottom)
				{
					if (top > bottom)
					{
						result = max;
					}
					else
					{
						result = min;
					}
				}
				else
				{
					if (mean > 0)
					{
						result = max;
					}
					else
					{
						result = min;
					}
				}
			}

			if (_algorithm == 14)
			{
				double variance = 0;
				double pointCount = 0;
				double sum = 0;
				double sumOfSquares = 0;

				foreach (double val in points)
				{
					pointCount++;
					sum += val;
					sumOfSquares += val * val;
				}

				double pointMean = sum / pointCount;

				variance = (sumOfSquares - sum * pointMean) / (pointCount - 1);

				double midRange = (max + min) / 2d;
				double reference = midRange;

				double refMax = max;
				double refMin = min;

				// The reference extremes become the average Max and Min of up to 4 columns before
				// offset. For example, if those Max values average 5 and this column's Max is 6,
				// the result is 6.
				if (offset > 0)
				{
					int back = 1;
					double maxBack = 4;

					double midSum = 0;

					double maxSum = 0;
					double minSum = 0;

					while (offset - back >= 0)
					{
						if (back > maxBack)
							break;

						var mid = (_map[offset - back].Max + _map[offset - back].Min) / 2d;

						maxSum += _map[offset - back].Max;
						minSum += _map[offset - back].Min;

						midSum += mid;

						back++;
					}

					double recentMid = midSum / (back - 1);

					refMax = maxSum / (back - 1);
					refMin = minSum / (back - 1);

					reference = recentMid;
				}

				double below = 0;
				double above = 0;
				int belowc = 0;
				int abovec = 0;

				List<double> sortPoints = new List<double>(points);

				sortPoints.Sort();

				foreach (double d in sortPoints)
				{
					if (d > midRange)
					{
						above += d;
						abovec++;
					}
					else if (d < midRange)
					{
						below += d;
						belowc++;
					}
				}

				// A new high wins over a new low, and otherwise the midrange is returned. At
				// offset 0, refMax equals max and refMin equals min, so the result is the
				// midrange. NaN neighbours also make both tests fail.
				if (max > refMax)
				{
					result = max;
				}
				else if (min < refMin)
				{
					result = min;
				}
				else
				{
					result = midRange;
				}
			}

			// An extreme that was never updated from its starting sentinel is turned into NaN,
			// which leaves a blank point.
			if (result == double.MinValue || result == double.MaxValue)
			{
				result = double.NaN;
			}

			return result;
		}

		#endregion

		#region Virtual drawing

		/// <summary>
		/// Draws into an outside series using width columns, one Data point each. It shares _map,
		/// _lastNodeId and _requestLength with the control's own drawing, so a width that differs
		/// from the plot forces a rebuild on both sides.
		/// </summary>
		public bool VirtualDraw(Series s, int width, TimeBuffer buffer)
		{
			List<Value> values = new List<Value>();

			_requestLength = buffer.Length;

			if (CompressData2(width, buffer.GetRawData(), ref values))
			{
				s.Points.Clear();

				for (int i = 0; i < values.Count; i++)
				{
					s.Points.AddXY(i, ConvertValue(values[i].Data));
				}
				return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// One entry of the Active history. Value is the state that applies from Date onward.
		/// </summary>
		private struct DataActivity
		{
			public DateTime Date;
			public bool Value;

			public override string ToString()
			{
				return string.Format("[{0}] Active: {1}", Date.ToString("HH:mm:ss"), Value);
			}
		}

		/// <summary>
		/// Summary of one column. Max and Min are compared against Mid to choose what DrawData
		/// plots, and Data is the value chosen by GetValue.
		/// </summary>
		private struct Value
		{
			public double Max;
			public double Min;
			public double Data;
			public double Mid;

			public Value(double data, double max, double min)
			{
				Data = data;
				Max = max;
				Min = min;
				Mid = 0;
			}

			public Value(double data, double max, double min, double mid)
			{
				Data = data;
				Max = max;
				Min = min;
				Mid = mid;
			}

			/// <summary>
			/// All three numbers are NaN, so every comparison on an empty column is false, and Mid
			/// is 0.
			/// </summary>
			public static readonly Value Empty = new Value(double.NaN, double.NaN, double.NaN);

			public override string ToString()
			{
				return string.Format("Value: {0}  Max:{1}  Min:{2}", Data.ToString("0.000"), Max.ToString("0.000"), Min.ToString("0.000"));
			}

			public bool IsEmpty
			{
				get
				{
					return double.IsNaN(Max) && double.IsNaN(Min) && double.IsNaN(Data);
				}
			}

			public bool IsAbove
			{
				get
				{
					return Max > Mid;
				}
			}

			public bool IsBelow
			{
				get
				{
					return Min < Mid;
				}
			}

			public bool Both
			{
				get
				{
					return IsAbove && IsBelow;
				}
			}

			public bool Invalid
			{
				get
				{
					// True when an extreme lies outside ±decimal.MaxValue, about 7.9e28. DrawData
					// treats that as a reason to abandon the draw, and NaN extremes never trigger
					// it.
					return Max > (double)decimal.MaxValue || Min < -(double)decimal.MaxValue;
				}
			}
		}

		/// <summary>
		/// The delegate signature that DrawData hands to Control.Invoke for the UI-thread refill.
		/// </summary>
		private delegate void DrawList(List<Value> values, TimeSpan interval);
    }
}
