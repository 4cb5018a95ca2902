// 011 (BRIRITOR.CysaRel.Forms) reads UComboBoxBase.IsValidatePass (protected internal): 002 names it as a friend.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRIRITOR.CysaRel.Forms")]
