/*
 * Connects the main screen view to the application-wide event dispatcher. OnRegister listens on
 * the view's own dispatcher and re-dispatches each view event as an application event; only the
 * possible-fat change passes its payload on. It also listens for model events and hands each
 * payload to the matching View setter or method, first casting it to the type that member expects.
 * View.Init is called only after every listener is in place.
 */
using strange.extensions.mediation.impl;
using calrabex.controller;
using calrabex.vo;

namespace calrabex.view.ui.screens.main
{
    public class MainScreenMediator : EventMediator
    {
        /// <summary>
        /// The injector fills this before OnRegister runs, and OnRegister uses it immediately.
        /// </summary>
        [Inject]
        public MainScreenView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            // view to mediator
            View.dispatcher.AddListener(MainScreenView.ON_EDIT_BTN_CLICK_EVENT, OnEditBtnClick);
            // These listeners are on the view's dispatcher, so they catch events raised by the
            // view, not application events.
            View.dispatcher.AddListener(MainScreenView.ON_UPGRADE_BTN_CLICK_EVENT, OnUpgradeBtnClick);
            View.dispatcher.AddListener(MainScreenView.ON_TOGGLE_WIREFRAME_EVENT, OnToggleWireframe);
            View.dispatcher.AddListener(MainScreenView.ON_TOGGLE_SPLIT_EVENT, OnToggleSplit);
            View.dispatcher.AddListener(MainScreenView.ON_POS_FAT_CHANGED_EVENT, OnPosFatChanged);

            // model to view
            dispatcher.AddListener(Events.UPDATE_TRANSLATIONS, OnUpdateTranslations);
            // These listeners are on the mediator's dispatcher. Most handlers below unbox
            // evt.data, so a payload that is not a boxed value of the cast type throws
            // InvalidCastException, and a null payload throws as well.
            dispatcher.AddListener(Events.MEASUREMENT_SYSTEM_UPDATED, OnUpdateMsrmSystem);
            dispatcher.AddListener(Events.SEX_UPDATED, OnSexUpdated);
            dispatcher.AddListener(Events.BMI_UPDATED, OnBmiUpdated);
            dispatcher.AddListener(Events.FAT_UPDATED, OnFatUpdated);
            dispatcher.AddListener(Events.FAT_RANGE_UPDATED, OnFatRangeUpdated);
            dispatcher.AddListener(Events.FAT_THRESHOLD_UPDATED, OnFatThresholdUpdated);
            dispatcher.AddListener(Events.HEIGHT_UPDATED, OnHeightUpdated);
            dispatcher.AddListener(Events.WEIGHT_UPDATED, OnWeightUpdated);
            dispatcher.AddListener(Events.WAIST_UPDATED, OnWaistUpdated);
            dispatcher.AddListener(Events.NECK_UPDATED, OnNeckUpdated);
            dispatcher.AddListener(Events.HIP_UPDATED, OnHipUpdated);
            dispatcher.AddListener(Events.POSSIBLE_BMI_UPDATED, OnPosBMIUpdated);
            dispatcher.AddListener(Events.POSSIBLE_FAT_UPDATED, OnPosFatUpdated);
            dispatcher.AddListener(Events.POSSIBLE_WEIGHT_UPDATED, OnPosWeightUpdated);
            dispatcher.AddListener(Events.POSSIBLE_WAIST_UPDATED, OnPosWaistUpdated);
            dispatcher.AddListener(Events.POSSIBLE_NECK_UPDATED, OnPosNeckUpdated);
            dispatcher.AddListener(Events.POSSIBLE_HIP_UPDATED, OnPosHipUpdated);
            dispatcher.AddListener(Events.STATE_UPDATED, OnStateChanged);
            dispatcher.AddListener(Events.VERSION_UPDATED, OnVersionUpdated);

            // view start
            View.Init();
        }

        // view to mediator
        private void OnEditBtnClick(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            // The edit, upgrade, wireframe and split clicks forward only the event name, with no
            // payload.
            dispatcher.Dispatch(Events.START_EDIT);
        }

        private void OnUpgradeBtnClick(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            dispatcher.Dispatch(Events.SHOW_UPGRADE);
        }

        private void OnToggleWireframe(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            dispatcher.Dispatch(Events.TOGGLE_WIREFRAME);
        }
        
        private void OnToggleSplit(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            dispatcher.Dispatch(Events.TOGGLE_SPLIT);
        }

        private void OnPosFatChanged(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            // The view's payload is passed through unchanged as the possible-fat value.
            dispatcher.Dispatch(Events.UPDATED_FAT_POSSIBLE, evt.data);
        }

        // model to view
        /// <summary>
        /// reLocalize
        /// </summary>
        /// <param name="evt"></param>
        private void OnUpdateTranslations(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Localize();
        }

        private void OnUpdateMsrmSystem(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            // ToString turns whatever payload arrives into the string the view takes.
            View.UpdateMsrmSystem(evt.data.ToString());
        }

        private void OnSexUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Sex = evt.data.ToString();
        }

        private void OnBmiUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Bmi = (float)evt.data;
        }

        private void OnFatUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Fat = (float)evt.data;
        }

        private void OnHeightUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Height = (float)evt.data;
        }

        private void OnWeightUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Weight = (float)evt.data;
        }

        private void OnWaistUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Waist = (float)evt.data;
        }

        private void OnNeckUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Neck = (float)evt.data;
        }

        private void OnHipUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.Hip = (float)evt.data;
        }

        private void OnFatRangeUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.FatRange = (float)evt.data;
        }

        private void OnFatThresholdUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            // This handler casts to the reference type ThresholdVO, so a null payload reaches the
            // view as null instead of throwing.
            View.FatThreshold = (ThresholdVO)evt.data;
        }

        private void OnPosBMIUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.BmiPos = (float)evt.data;
        }

        private void OnPosFatUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.FatPos = (float)evt.data;
        }

        private void OnPosWeightUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.WeightPos = (float)evt.data;
        }

        private void OnPosWaistUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.WaistPos = (float)evt.data;
        }

        private void OnPosNeckUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.NeckPos = (float)evt.data;
        }
        
        private void OnPosHipUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            View.HipPos = (float)evt.data;
        }

        private void OnStateChanged(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            // The payload must be a boxed GameStates.
            View.OnStateChanged((GameStates)evt.data);
        }

        /// <summary>
        /// Set version 0 or 1 - edit data layer
        /// </summary>
        /// <param name="evt"></param>
        private void OnVersionUpdated(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
        {
            // The string cast lets null through and throws for any payload that is not a string.
            View.UpdateVersion((string)evt.data);
        }
    }
}
