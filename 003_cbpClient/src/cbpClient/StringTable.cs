using System.Collections.Generic;


// StringTable - the strings UserGameForm asks for by number. The obfuscator's encrypted
// string blob is absent, so each string is worked out from where UserGameForm uses it.

public static class StringTable
{
   private static readonly Dictionary<int, string> _Strings = new Dictionary<int, string>()
   {
      { 1556885101, "Tahoma" },                           // font of every control
      { 1556884826, "&Save" },                            // btnOK
      { 1556884759, "&Cancel" },                          // btnCancel
      { 1556884878, "btnOK.BackgroundImage" },            // resource keys
      { 1556884807, "btnCancel.BackgroundImage" },
      { 1556884042, "Icon_Button.Image" },
      { 1556884342, "ColourBar.Image" },
      { 1556880104, "pictureBox3.Image" },
      { 1556892991, "pictureBox2.Image" },
      { 1556883593, "Save_As_Button.Image" },
      { 1556882195, "name" },                             // label3, beside the generated name
      { 1556882233, "game *" },                           // label5
      { 1556882271, "venue *" },                          // label6
      { 1556884057, "icon" },                             // typelabel
      { 1556882333, "buy in *" },                         // label8, BuyIn_Textbox
      { 1556882375, "commission *" },                     // label7, Commission_Textbox
      { 1556882423, "re-buy" },                           // label4, ReBuy_Textbox
      { 1556881993, "Required field" },                   // pictureBox2/3
      { 1556884197, "GENERAL" },                          // BuyInPage
      { 1556884291, "NOTES" },                            // NotesPage, label2
      { 1556882093, "venue of the game" },                // Venue_Label
      { 1556884412, "game played" },                      // Game_Label
      { 1556883984, "select the icon of the game" },      // Icon_Button
      { 1556883692, "redo undone text" },                 // Redo_Button
      { 1556883643, "undo deleted text" },                // Undo_Button
      { 1556883552, "paste selected text from clipboard" }, // Save_As_Button (pastes)
      { 1556883494, "copy selected text to clipboard" },  // Copy_Button
      { 1556883954, "cut selected text to clipboard" },   // Cut_Button
      { 1556883904, "select font type, size, color" },    // Save_Notes_Button (sets the font)
      { 1556892229, "Game created: " },                   // result messages
      { 1556892199, "Game updated: " },
      { 1556884978, "." }
   };

   public static string bas(int id)
   {
      string s;
      if (_Strings.TryGetValue(id, out s))
         return s;
      return string.Empty;
   }
}
