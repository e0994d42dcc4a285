/*
 * Base for the SPC control charts. On activation it saves the Y axis settings, adds mean, LCL and
 * UCL constant-line studies, and fills the chart data with one derived series. Derived classes
 * supply the per-point value, the default mean and sigma, and the mean label. Mean and Sigma
 * return an assigned value, or the derived default while NaN. Each data change runs _ConvertData,
 * then Calculate, then _Sigma_changed, which moves the lines and widens the axis. Deactivation
 * restores the saved axis and removes the studies.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;
using Galleries = SysaVo.ChartFX.Galleries;

namespace SysaVo.ChartFX.Statistical.WinForms
{
	/// <summary>
	/// Base SPC gallery and datasource implementation.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class SpcChart : IGalleryTypeEx, IGalleryType, IPersistable
	{
		internal Statistics	_statistics = null;
		internal Galleries.Gallery	_gallery;
		private IChartData		_iChartData;
		internal IGalleryType	_galleryLine = null;
		/// <summary>
		/// Y axis settings captured on activation and written back on deactivation.
		/// </summary>
		private double		_minOld, _maxOld, _stepBaseOld, _minorStepOld;
		private AxisFormat	_formatOld;
		/// <summary>
		/// Created in Attach; _AddStudy may swap each for an existing study with the same ID.
		/// </summary>
		private StudyConstant	_studyLclConst,_studyUclConst,_studyMeanConst;

		/// <summary>
		/// NaN means not assigned, so the Mean and Sigma getters fall back to the derived
		/// calculation.
		/// </summary>
		private double	_sigma, _mean;
		/// <summary>
		/// The mean study uses this ID, and LCL and UCL use the next two.
		/// </summary>
		const int		STUDY_ID_MEAN = 0xA910;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:SpcChart"/> class.
		/// </summary>
		public SpcChart() : base()
		{
			_Initialize();
		}

		internal void	_Initialize( )
		{
			// Clears any assigned values; the reset attribute in the derived charts calls this.
			_sigma = double.NaN;
			_mean = double.NaN;
		}

		internal virtual void	Attach( Statistics statistics )
		{
			_statistics = statistics;
			_studyMeanConst = new StudyConstant(StudyType.Custom, STUDY_ID_MEAN);
			_studyMeanConst.Visible = true;
			_studyMeanConst.ShowLabel = true;

			_studyLclConst = new StudyConstant(StudyType.Custom, STUDY_ID_MEAN+1);
			_studyLclConst.Visible = true;
			_studyLclConst.ShowLabel = true;
			_studyLclConst.Text = _statistics.GetString("lcl");

			_studyUclConst = new StudyConstant(StudyType.Custom, STUDY_ID_MEAN+2);
			_studyUclConst.Visible = true;
			_studyUclConst.ShowLabel = true;
			_studyUclConst.Text = _statistics.GetString("ucl");
		}

		void	IPersistable.Serialize( bool bGet, IPersistBase pb )
		{
			// Mean and Sigma are persisted only for file version 2 or later, with NaN as the
			// default.
			if (pb.FileVersion >= 2){
			  pb.Serialize("Mean", ref _mean, double.NaN);
			  pb.Serialize("Sigma", ref _sigma, double.NaN);
			}
		}

		#region IGalleryType Members
		void	IGalleryType.Reset()
		{
		}

		int	IGalleryType.GetNumSeries( int nIndex )
		{
			return 1;
		}

		GalleryProp IGalleryType.GetProperties( int nIndex )
		{
			return GalleryProp.ParentDataRequired |
						 GalleryProp.NumSeriesBag |
						 GalleryProp.NumSeriesFixed |
						 GalleryProp.ShowMarkers |
						 GalleryProp.HasPointLabels |
						 GalleryProp.SeriesNonUniform |
						 GalleryProp.AllowUniformity |
						 GalleryProp.SolidLines |
						 GalleryProp.NumSeriesBagPie2D |
						 GalleryProp.HasLSM |
						 GalleryProp.HasLSML |
						 GalleryProp.HasLegendMarkersML;
		}

		object IGalleryType.GetAttr( int nIndex, GalleryAttribute nAttr,
			int nValue, PaintMarkBase pmBase )
		{
			return null;
		}

		void	IGalleryType.Paint( int nDrawPass, PaintMarkBase paintInfo,
			out int nLines, out int nPoints )
		{
			// Delegates to the line gallery set by the derived Attach, with pass 2, then
			// overwrites the counts with 0 lines and 1 point.
			_galleryLine.Paint(2, paintInfo, out nLines, out nPoints);

			nLines = 0;
			nPoints = 1;
		}
		#endregion

		#region IGalleryTypeEx Members
		void IGalleryTypeEx.Activate(int nSeries, bool bActivate, int nFlag, IChartData iChartData)
		{
			if (!bActivate){
				_statistics.Gallery.c_current = Galleries.Gallery.None;
				_iChartData = null;
				iChartData.DualData = false;
				IAxisBase	iAxisBase = iChartData.GetAxis(0);

				// Min and Max are restored only under automatic scaling; the step, minor step and
				// format are always restored.
				if ((iAxisBase.Style & AxisStyles.AutomaticScaling) != 0){
				  iAxisBase.Min = _minOld;
				  iAxisBase.Max = _maxOld;
				}
				iAxisBase.StepBase = _stepBaseOld;
				iAxisBase.MinorStep = _minorStepOld;
				iAxisBase.GetValueFormat(false).Format = _formatOld;

				_RemoveStudy(_studyMeanConst);
				_RemoveStudy(_studyLclConst);
				_RemoveStudy(_studyUclConst);

				_statistics.Refresh_Reactive();
			}else{
				_statistics.Gallery.c_current = _gallery;

				_iChartData = iChartData;
				IAxisBase	iAxisBase = iChartData.GetAxis(0);
				// Saved before _ConvertData resets and extends the axis, so deactivation can undo
				// those changes.
				_minOld = iAxisBase.Min;
				_maxOld = iAxisBase.Max;
				_stepBaseOld = iAxisBase.StepBase;
				_minorStepOld = iAxisBase.MinorStep;
				_formatOld = iAxisBase.GetValueFormat(false).Format;

				// Add the study with no calculator, no datasource
				_AddStudy(ref _studyUclConst);
				// Added in UCL, mean, LCL order; an existing study with a matching ID is reused
				// instead of added.
				_AddStudy(ref _studyMeanConst);
				_AddStudy(ref _studyLclConst);

				iChartData.GetSerLegList(false);
				iChartData.DualData = true;
				iChartData.ReuseLabelList(false, true);

				// Fills the derived series and positions the lines straight away.
				_ConvertData(iChartData);
			}
		}
		bool IGalleryTypeEx.CanActivate(int nSeries, int nFlag)
		{
			return nFlag == -1;
		}

		bool IGalleryTypeEx.ConvertData( int nDataFlag, COD cod )
		{
			// Without chart data from activation there is nothing to convert.
			if (_iChartData == null)
				return false;
			// Only value changes trigger a rebuild; all other change kinds return false.
			if (cod == COD.Values)
			{
				_iChartData.GetAxis(0);
				_ConvertData(_iChartData);
				return true;
			}
			return false;
		}

		bool IGalleryTypeEx.ScaleResize( int nFlag, IGraphicsEx iGraphicsEx, ref Rectangle rectScaled, bool bScaleDown )
		{
			return false;
		}
		#endregion

		private void	_AddStudy(ref StudyConstant study)
		{
			Study			studyTmp = _statistics.Studies.Find(StudyType.Custom, study.ID);

			// Through ref, a matching existing study replaces the field, so later value updates
			// reach the study the chart already holds.
			if (studyTmp != null && studyTmp is StudyConstant)
				study = (StudyConstant)studyTmp;
			else // create a new one
				_statistics.Studies.Add(study);
			study.Visible = true;
		}

		private void	_RemoveStudy(StudyConstant study)
		{
			// An ArgumentException from Remove is swallowed so the remaining studies are still
			// removed.
			try{
				_statistics.Studies.Remove(study);
			} catch(System.ArgumentException) {}
		}

		internal virtual void	_ConvertData( IChartData iChartData )
		{
			IData				dataRaw = iChartData.RawData;

			if (!dataRaw.Values.HasData){	// no data source
				return;
			}

			IData				data = iChartData.Data;
			IData				dataRawValues = iChartData.RawData;

			iChartData.GetLegendList(false);

			IAxisBase	axis = iChartData.GetAxis(0);
			if ((axis.Style & AxisStyles.AutomaticScaling) != 0){
				axis.ResetScale();
			}

			// One value per raw calculator, so the overload's nIndex indexes calculators, not raw
			// points.
			int					i, nvaluesRaw = _statistics.CalculatorsRaw.Count;

			data.OpenData(COD.ValuesAndLabels | COD.ValuesSingle, 1, nvaluesRaw);
			for (i=0;i<nvaluesRaw;i++)
			{
				data.Values[0,i] = _ConvertData(dataRawValues, i);
			}
			data.CloseData(COD.Values);

			// Must precede _Sigma_changed, whose Mean and Sigma defaults read the calculators.
			_statistics.Calculate();

			_Sigma_changed(axis);
		}

		internal virtual void _Sigma_changed(IAxisBase axis)
		{
			// The effective sigma, whether assigned or derived, goes into the first calculator
			// before the studies update.
			_statistics.Calculators[0].Sigma = Sigma;
			_statistics.Studies.UpdateStudies();
			// Centre-line fonts are made italic after UpdateStudies has run.
			foreach(ConstantLine cl in _studyMeanConst.ConstantLines){
				cl.Font = new Font(cl.Font,  FontStyle.Italic);
			}
			_studyMeanConst.Text = _RetrieveMeanStudyText();
			_studyMeanConst.Value = Mean;

			double	dLcl, dUcl;

			dLcl = Lcl;
			dUcl = Ucl;

			_studyLclConst.Value = dLcl;
			_studyUclConst.Value = dUcl;
			// Both limits are checked so the axis grows to show whichever one falls outside it.
			_Axis_extend(axis, dLcl);
			_Axis_extend(axis, dUcl);
		}

		internal void		_Axis_extend(IAxisBase axis, double dData)
		{
			// Widens by 10% of the limit's magnitude; e.g. min 0 and LCL −2 give a new min of
			// −2.2, and a limit of 0 moves the edge exactly to 0.
			if (dData < axis.Min){
				axis.Min = dData - .1*System.Math.Abs(dData);
			}
			if (dData > axis.Max){
				axis.Max = dData + .1*System.Math.Abs(dData);
			}

			// Runs even when neither edge moved.
			axis.AdjustScale();
		}

		internal void _redraw() {
			if (this._statistics != null && this._statistics._chart != null) {
				this._statistics._chart.Repaint();
			}
		}

		/// <summary>
		/// Gets or sets the Sigma.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public double	Sigma
		{
			get {
				// An assigned value wins; otherwise the derived chart's estimate is used.
				if (!double.IsNaN(_sigma)) return _sigma;
				return _RetrieveSigma();
			}
			set {
				this._sigma = value;
				// Assigning moves the lines on the control chart's Y axis, but only once a control
				// chart exists.
				if (this._statistics != null && this._statistics._controlChart != null) {
					this._Sigma_changed(((ChartCore)this._statistics._controlChart).AxisY);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Mean.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public double	Mean
		{
			get {
				if (!double.IsNaN(_mean)) return _mean;
				return _RetrieveMean();
			}
			set {
				this._mean = value;
				if (this._statistics != null && this._statistics._controlChart != null) {
					this._Sigma_changed(((ChartCore)this._statistics._controlChart).AxisY);
				}
			}
		}

		/// <summary>
		/// Gets the Ucl.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public double			Ucl
		{
			// E.g. mean 10 and sigma 2 give UCL 16.
			get {return Mean + Sigma*3;}
		}

		/// <summary>
		/// Gets the Lcl.
		/// </summary>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public double			Lcl
		{
			// Ranges and proportions are never negative, so only the means chart keeps a limit below
			// zero.
			get {return this is XChart ? Mean-Sigma*3 : Math.Max(0, Mean-Sigma*3);}
		}

		/// <summary>
		/// Per-point value; what nIndex counts depends on which _ConvertData overload calls it.
		/// </summary>
		internal abstract double	_ConvertData( IData iData, int nIndex );
		internal abstract double	_RetrieveMean();
		internal abstract double	_RetrieveSigma();
		internal abstract string _RetrieveMeanStudyText();
	}
}
