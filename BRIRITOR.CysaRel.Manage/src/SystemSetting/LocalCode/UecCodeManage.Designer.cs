namespace BRIRITOR.CysaRel.Manage.SystemSetting.LocalCode
{
	partial class UecCodeManage
	{
        private System.ComponentModel.IContainer components = null;
        private BRIRITOR.UStyle.UGroupBox t_gb_Rule;
		private BRIRITOR.UStyle.UDataGridViewExtend t_dge_RuleList;
		private BRIRITOR.UStyle.ULabel uLabel1;
		private BRIRITOR.UStyle.UButton t_btn_Save;
		private BRIRITOR.UStyle.UButton t_btn_Cancel;
		private BRIRITOR.UStyle.UTextBox t_txt_CodePrefix;
		private BRIRITOR.UStyle.ULabel uLabel2;
		private BRIRITOR.UStyle.ULabel uLabel3;
		private BRIRITOR.UStyle.UNumericUpDown t_num_NumberLength;
		private BRIRITOR.UStyle.UComboBox t_cmb_RuleType;
		private BRIRITOR.UStyle.UButton t_btn_Add;
		private BRIRITOR.UStyle.UButton t_btn_Delete;
		private BRIRITOR.UStyle.UComboBoxTree t_cmt_RuleModule;
		private BRIRITOR.UStyle.ULabel uLabel4;
		private BRIRITOR.UStyle.ULabel uLabel5;
		private BRIRITOR.UStyle.UNumericUpDown t_num_StartNumber;
		private BRIRITOR.UStyle.UPanel uPanel1;
		private BRIRITOR.UStyle.ULabel uLabel6;
	}
}
