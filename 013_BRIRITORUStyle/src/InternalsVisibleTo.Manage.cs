// Part 003 (BRIRITOR.CysaRel.Manage) calls WindowsAPI.SendFormToFront (BTrayManage); 013's project names
// only BRIRITOR.UStyle.Extend with InternalsVisibleTo.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BRIRITOR.CysaRel.Manage")]
