using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SMS_Library 
{ 
  /// <summary>
  /// Blocked numbers kept in memory in a ListBox.ObjectCollection and mirrored to
  /// BlockedNumbers\BlockedNumbers.txt, one number per line.
  /// </summary>
  public static class BlockedListStorage 
  { 
    public static ListBox.ObjectCollection blockedlist; 
    static BlockedListStorage() 
    { 
      // The collection needs an owner ListBox; this one is never shown.
      blockedlist = new ListBox.ObjectCollection(new ListBox()); 
      if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\BlockedNumbers\BlockedNumbers.txt")) 
      { 
        string[] PhoneNumberArr = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + @"\BlockedNumbers\BlockedNumbers.txt"); 
        // Lines from the file are taken as they are, without the CheckIsItValid rules.
        blockedlist.AddRange(PhoneNumberArr); 
      } 
    } 
    public static bool CheckIsItThere(string MobileNo) 
    { 
      if (blockedlist.Contains(MobileNo)) 
        return true; 
      else 
        return false; 
    } 
    public static bool AddInBlockedList(ListBox lst, string MobileNo) 
    { 
      if (CheckIsItValid(MobileNo)) 
      { 
        lst.Items.Add(MobileNo); 
        blockedlist.Add(MobileNo); 
        SaveBlockedList(); 
        return true; 
      } 
      else 
        return false; 
    } 
    /// <summary>
    /// Accepts only a number that is non-empty, at least 13 characters, numeric to
    /// Information.IsNumeric, starts with "+" and is not already blocked. "+910000000000" has 13
    /// characters and meets the length rule; "+9100000000" has 11 and does not.
    /// </summary>
    private static bool CheckIsItValid(string PhoneNumber) 
    { 
      if (PhoneNumber != null && PhoneNumber != "") 
        if (PhoneNumber.Length >= 13 && 
          CheckIsItThere(PhoneNumber) != true && 
          Information.IsNumeric(PhoneNumber) == true && 
          PhoneNumber.StartsWith("+")) 
        { 
          return true; 
        } 
      return false; 
    } 
    /// <summary>
    /// A missing file does nothing. A number repeated in the file is added once, since each
    /// accepted line is in blockedlist before the next check. The file is written only if some line
    /// was accepted.
    /// </summary>
    public static void AddFileInBlockedList(ListBox lst,string FilePath) 
    { 
      bool anyAdded = false; 
      if (File.Exists(FilePath)) 
      { 
        string[] lines = File.ReadAllLines(FilePath); 
        foreach (string line in lines) 
        { 
          if (CheckIsItValid(line)) 
          { 
            lst.Items.Add(line); 
            blockedlist.Add(line); 
            anyAdded = true; 
          } 
        } 
        if (anyAdded) 
          SaveBlockedList(); 
      } 
    } 
    private static void RemoveFromBlockedList(string MobileNo) 
    { 
      SaveBlockedList(); 
    } 
    public static void RemoveNumbersFromListBox(ListBox lst) 
    { 
      // Walks the selection from last to first: SelectedItems[i] is read before RemoveAt changes
      // the selection, and removing from the end keeps the lower indices valid.
      for (int i = lst.SelectedIndices.Count - 1; i >= 0; i--) 
      { 
        // Removes the first equal entry in storage.
        blockedlist.Remove(lst.SelectedItems[i].ToString()); 
        lst.Items.RemoveAt(lst.SelectedIndices[i]); 
      } 
      SaveBlockedList(); 
    } 
    public static void RemoveAllNumbersFromListBox(ListBox lst) 
    { 
      blockedlist.Clear(); 
      lst.Items.Clear(); 
      SaveBlockedList(); 
    } 
    /// <summary>
    /// Rewrites the whole file from memory; an empty list deletes it instead. File.Delete does
    /// nothing if the file is absent; WriteAllLines needs the BlockedNumbers directory to exist.
    /// </summary>
    private static void SaveBlockedList() 
    { 
      if (blockedlist.Count > 0) 
      { 
        string[] arr = new string[blockedlist.Count]; 
        blockedlist.CopyTo(arr, 0); 
        System.IO.File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + @"BlockedNumbers\BlockedNumbers.txt", arr); 
      } 
      else 
      { 
        File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"BlockedNumbers\BlockedNumbers.txt"); 
      } 
    } 
    /// <summary>
    /// Returns the live collection, not a copy; changes made through it are not written to the
    /// file.
    /// </summary>
    public static ListBox.ObjectCollection GetAllBlockedNumbers() 
    { 
      return blockedlist; 
    } 
    /// <summary>
    /// Blocks every valid number in lstSource and returns how many were added. Without a DataSource
    /// the item text is used; with one, DataSource must be a DataTable and the ValueMember column
    /// is read from every row, selected or not.
    /// </summary>
    public static int AddInBlockedList(ListBox lstDest, ListBox lstSource) 
    { 
      int cnt=0; 
      if (lstSource.DataSource==null) 
      {
        for (int i = 0; i < lstSource.Items.Count; i++) 
        { 
          if (CheckIsItValid(lstSource.Items[i].ToString())) 
          { 
            lstDest.Items.Add(lstSource.Items[i].ToString()); 
            blockedlist.Add(lstSource.Items[i].ToString()); 
            SaveBlockedList(); 
            cnt++; 
          } 
        }
      } 
      else 
      { 
        DataTable selectedPhoneNumbers = (DataTable)lstSource.DataSource; 
        for (int i = 0; i < selectedPhoneNumbers.Rows.Count; i++) 
        { 
          if (CheckIsItValid(selectedPhoneNumbers.Rows[i][lstSource.ValueMember].ToString())) 
          { 
            lstDest.Items.Add(selectedPhoneNumbers.Rows[i][lstSource.ValueMember].ToString()); 
            blockedlist.Add(selectedPhoneNumbers.Rows[i][lstSource.ValueMember].ToString()); 
            SaveBlockedList(); 
            cnt++; 
          } 
        } 
      } 
      return cnt; 
    } 
  } 
}
