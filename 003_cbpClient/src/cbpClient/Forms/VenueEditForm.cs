using System;
using System.Windows.Forms;
using ralbeMex;
using garreBex;
using cbpApplication;

// VenueEditForm - the venue editor of the configuration window (ConfigurationForm), a NameCodeEditForm:
// code and name on the first tab, notes on the second. LoadVenue(id) loads and shows it (0 = new),
// IsCancelled() is true when it was left without saving, GetStatusMessage() gives the message of the save.
public sealed class VenueEditForm : NameCodeEditForm
{
        private Venue _currentVenue;

        public VenueEditForm()
            : base("Venue", "A venue")
        {
        }

        #region public methods
        public void LoadVenue(int venueId)
        {
            ShowItem(venueId);
        }

        public string GetStatusMessage()
        {
            return ReturnMessage;
        }
        #endregion

        #region item
        protected override void NewItem()
        {
            _currentVenue = new Venue();
        }

        protected override void ReadItem(int itemId, out string name, out string code, out string notes)
        {
            _currentVenue = VenueServices.Read(itemId);
            name = _currentVenue.Name;
            code = _currentVenue.Code;
            notes = _currentVenue.Notes;
        }

        protected override bool IsNewItem()
        {
            return (_currentVenue.Id == 0);
        }

        protected override void SetItem(string name, string code, string notes)
        {
            _currentVenue.Name = name;
            _currentVenue.Code = code;
            _currentVenue.Notes = notes;
        }

        protected override bool CheckUniqueName()
        {
            return VenueServices.CheckUniqueName(_currentVenue);
        }

        protected override bool CheckUniqueCode()
        {
            return VenueServices.CheckUniqueCode(_currentVenue);
        }

        protected override void CreateItem()
        {
            _currentVenue.CreatedDate = DateTime.Now;
            _currentVenue.Id = VenueServices.Create(_currentVenue);
        }

        protected override void UpdateItem()
        {
            VenueServices.Update(_currentVenue);
        }

        protected override void SetItemCtx()
        {
            AppSettings.App_VenueCtx = _currentVenue.Id;
        }
        #endregion
}
