using System;
using System.Windows.Forms;
using ralbeMex;
using garreBex;
using cbpApplication;

// ExpenseForm - the expense editor of the configuration window (ConfigurationForm), a NameCodeEditForm:
// code and name on the first tab, notes on the second. LoadExpense(id) loads and shows it (0 = new),
// IsCancelled() is true when it was left without saving, GetResultMessage() gives the message of the save.
public sealed class ExpenseForm : NameCodeEditForm
{
        private Expense _currentExpense;

        public ExpenseForm()
            : base("Expense", "An expense")
        {
        }

        #region public methods
        public void LoadExpense(int expenseId)
        {
            ShowItem(expenseId);
        }

        public string GetResultMessage()
        {
            return ReturnMessage;
        }
        #endregion

        #region item
        protected override void NewItem()
        {
            _currentExpense = new Expense();
        }

        protected override void ReadItem(int itemId, out string name, out string code, out string notes)
        {
            _currentExpense = ExpenseServices.Read(itemId);
            name = _currentExpense.Name;
            code = _currentExpense.Code;
            notes = _currentExpense.Notes;
        }

        protected override bool IsNewItem()
        {
            return (_currentExpense.Id == 0);
        }

        protected override void SetItem(string name, string code, string notes)
        {
            _currentExpense.Name = name;
            _currentExpense.Code = code;
            _currentExpense.Notes = notes;
        }

        protected override bool CheckUniqueName()
        {
            return ExpenseServices.CheckUniqueName(_currentExpense);
        }

        protected override bool CheckUniqueCode()
        {
            return ExpenseServices.CheckUniqueCode(_currentExpense);
        }

        protected override void CreateItem()
        {
            _currentExpense.CreatedDate = DateTime.Now;
            _currentExpense.Id = ExpenseServices.Create(_currentExpense);
        }

        protected override void UpdateItem()
        {
            ExpenseServices.Update(_currentExpense);
        }

        protected override void SetItemCtx()
        {
            AppSettings.App_ExpenseCtx = _currentExpense.Id;
        }
        #endregion
}
