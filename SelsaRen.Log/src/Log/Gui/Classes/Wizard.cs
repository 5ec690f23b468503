/*
 * Tracks the position in an ordered list of wizard pages and derives button state from that
 * position. The list always starts with the connection, data sources, result option and filters
 * pages. A fifth export page is added only for the BeforeAfter, Export and UndoRedo options, so
 * with the default Grid option the filters page is last. Choosing a result option rebuilds the
 * list but keeps the current index. When no later page exists, Next reads Finish and Save becomes
 * visible.
 */
namespace SelsaRen.Log.Gui.Classes
{
	using System;
	using System.Collections.Generic;
	using SelsaRen.Log.Gui.Properties;

	public class Wizard
	{
		/// <summary>
		/// Index into m_steps; starts at 0 and is clamped by GoNext and GoPrev whenever they cannot
		/// move.
		/// </summary>
		private int m_currentStep;
		private List<Step> m_steps;

		/// <summary>
		/// One page: which step it is, its title, and whether the Next button and the button bar
		/// are shown.
		/// </summary>
		class Step
		{
			public Step(WizardSteps step, string title, bool nextButton = true, bool buttonBar = false)
			{
				WizardStep = step;
				Title = title;
				NextButton = nextButton;
				ButtonBar = buttonBar;
			}

			public bool ButtonBar
			{
				get;
				private set;
			}

			public bool NextButton
			{
				get;
				private set;
			}

			public string Title
			{
				get;
				private set;
			}

			public WizardSteps WizardStep
			{
				get;
				private set;
			}
		}

		public Wizard()
		{
			ResultOption = ResultOptions.Grid;

			m_steps = new List<Step>();

			InitSteps();
		}

		public bool ButtonBarVisible
		{
			get
			{
				if(CurrentStepWrapper == null)
				{
					return false;
				}

				return CurrentStepWrapper.ButtonBar;
			}
		}

		/// <summary>
		/// Reports None when the index lies outside the list, for example after a rebuild leaves
		/// fewer pages than the index.
		/// </summary>
		public WizardSteps CurrentStep
		{
			get
			{
				if(m_currentStep < 0 || m_currentStep >= m_steps.Count)
				{
					return WizardSteps.None;
				}

				return m_steps[m_currentStep].WizardStep;
			}
		}

		public string CurrentStepTitle
		{
			get
			{
				if(CurrentStepWrapper == null)
				{
					return "";
				}

				return CurrentStepWrapper.Title;
			}
		}

		public int MaxStepIndex
		{
			get
			{
				return m_steps.Count - 1;
			}
		}

		public WizardSteps NextStep
		{
			get
			{
				if(!CanGoNext())
				{
					return WizardSteps.None;
				}
				else
				{
					return m_steps[m_currentStep + 1].WizardStep;
				}
			}
		}

		/// <summary>
		/// Empty when there is no current page, Finish on the last page, and Next otherwise.
		/// </summary>
		public string NextText
		{
			get
			{
				if(CurrentStepWrapper == null)
				{
					return "";
				}

				if(!CanGoNext())
				{
					return GuiStrings.Finish;
				}
				else
				{
					return GuiStrings.Next;
				}
			}
		}

		public bool NextVisible
		{
			get
			{
				if(CurrentStepWrapper == null)
				{
					return false;
				}

				return CurrentStepWrapper.NextButton;
			}
		}

		public WizardSteps PrevStep
		{
			get
			{
				if(!CanGoPrev())
				{
					return WizardSteps.None;
				}
				else
				{
					return m_steps[m_currentStep - 1].WizardStep;
				}
			}
		}

		public bool PrevVisible
		{
			get
			{
				return (m_currentStep > 0);
			}
		}

		public ResultOptions ResultOption
		{
			get;
			private set;
		}

		public bool SaveVisible
		{
			get
			{
				return !CanGoNext();
			}
		}

		private Step CurrentStepWrapper
		{
			get
			{
				if(m_currentStep < 0 || m_currentStep >= m_steps.Count)
				{
					return null;
				}

				return m_steps[m_currentStep];
			}
		}

		public bool CanGo(bool prev)
		{
			if(prev)
			{
				return CanGoPrev();
			}
			else
			{
				return CanGoNext();
			}
		}

		public bool CanGoNext()
		{
			return (m_currentStep < MaxStepIndex);
		}

		public bool CanGoPrev()
		{
			return (m_currentStep > 0);
		}

		public bool Go(bool prev)
		{
			if(prev)
			{
				return GoPrev();
			}
			else
			{
				return GoNext();
			}
		}

		/// <summary>
		/// At or past the last page, the index is snapped to MaxStepIndex and false is returned,
		/// which also pulls an out-of-range index back onto the last page.
		/// </summary>
		public bool GoNext()
		{
			if (!CanGoNext())
			{
				// Since user can have some
				// options disable, this is a 
				// safety precaution to increment
				// the step, so that the user can
				// see the whole dialog.
				m_currentStep = MaxStepIndex;

				return false;
			}

			m_currentStep += 1;
                      
                       return true;
		}

		/// <summary>
		/// Mirrors GoNext: at the first page the index is reset to 0 and false is returned.
		/// </summary>
		public bool GoPrev()
		{
			if (!CanGoPrev())
			{
				m_currentStep = 0;

				return false;
			}

			m_currentStep -= 1;

                      return true;
		}

		/// <summary>
		/// Rebuilds the page list without moving the index. Switching from Export to Grid while on
		/// index 4 leaves CurrentStep as None until GoNext pulls the index back to 3.
		/// </summary>
		public void ResultOptionSelected(ResultOptions option)
		{
			ResultOption = option;
			InitSteps();
		}

		public WizardSteps SubsequentStep(bool prev)
		{
			if(prev)
			{
				return PrevStep;
			}
			else
			{
				return NextStep;
			}
		}

		private void InitSteps()
		{
			m_steps.Clear();

			m_steps.Add(new Step(WizardSteps.ConnectionStep, GuiStrings.DatabaseConnection));
			m_steps.Add(new Step(WizardSteps.DataSourcesStep, GuiStrings.DataSources));
			m_steps.Add(new Step(WizardSteps.ResultOptionStep, GuiStrings.ResultViewingOptions, false));
			// Filters is the only fixed page that shows the button bar.
			m_steps.Add(new Step(WizardSteps.FiltersStep, GuiStrings.FilterSetup, true, true));

			// Grid adds no page, so the filters page becomes last and its Next reads Finish.
			switch(ResultOption)
			{
				case ResultOptions.BeforeAfter:
					m_steps.Add(new Step(WizardSteps.ExportStep, GuiStrings.BeforeAfterReport));
					break;
				case ResultOptions.Export:
					m_steps.Add(new Step(WizardSteps.ExportStep, GuiStrings.ExportToFile));
					break;
				case ResultOptions.UndoRedo:
					m_steps.Add(new Step(WizardSteps.ExportStep, GuiStrings.UndoRedo));
					break;
			}
		}
	}
}
