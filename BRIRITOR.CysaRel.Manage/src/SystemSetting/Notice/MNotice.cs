/*
 * Holds one notice record as plain settable properties (ids, title, content, dates, state, type,
 * user and grade) on top of the MObjectAbstract base, and derives a display icon from the grade.
 * GradeImage is the only computed member, and it reads NoticeGrade on every access, so a changed
 * grade shows a changed icon with no extra step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BRIRITOR.CysaRel.Forms;
using BRIRITOR.NetLibrary;
using BRIRITOR.UStyle;
  
 namespace  BRIRITOR.CysaRel.Manage.SystemSetting.Notice
{
    /// <summary>
    /// 系统_通告
    /// </summary>
    public   class MNotice : MObjectAbstract
     {
       
            /// <summary>
            /// The default constructor.
            /// </summary>
            public MNotice()
            {
            }
            
            /// <summary>
            /// Passes isSetAdd straight to the base constructor and adds no handling of its own.
            /// </summary>
            public MNotice(bool isSetAdd) : base(isSetAdd)
            { }

            /// <summary>
            /// 通告ID
            /// </summary>
            public string NoticeId {
                get;
                set;
            }
            /// <summary>
            /// 软件ID
            /// </summary>
            public string SoftwareId {
                get;
                set;
            }
            /// <summary>
            /// 标题
            /// </summary>
            public string Title {
                get;
                set;
            }
            /// <summary>
            /// 通告内容
            /// </summary>
            public string NoticeContent {
                get;
                set;
            }
            /// <summary>
            /// 创建日期
            /// </summary>
            public DateTime CreateDate {
                // As a non-nullable DateTime, an unset date reads as DateTime.MinValue rather than
                // null; the same holds for ExpirationDate.
                get;
                set;
            }
            /// <summary>
            /// 截至日期
            /// </summary>
            public DateTime ExpirationDate {
                get;
                set;
            }
            /// <summary>
            /// 状态
            /// </summary>
            public int State {
                    get;
                    set;
            }
            /// <summary>
            /// 员工id
            /// </summary>
            public string UserId {
                get;
                set;
            }
            /// <summary>
            /// 通告类型
            /// </summary>
            public int NoticeType {
                get;
                set;
            }
            /// <summary>
            /// 通告分类
            /// </summary>
            public int NoticeGrade {
                get;
                set;
            }
            /// <summary>
            /// 分类图标
            /// </summary>
            public Image GradeImage {
                // Read-only and recomputed on each read, so the icon can only be changed through
                // NoticeGrade.
                get {
                    Image image = null;
                    // A higher grade picks the higher-level icon: NoticeGrade 3 gives Level_H, 2
                    // gives Level_M and 1 gives Level_L.
                    switch (this.NoticeGrade) {
                        case 3:
                            image = Properties.Resources.Level_H;
                            break;
                        case 2:
                            image = Properties.Resources.Level_M;
                            break;
                        case 1:
                            image = Properties.Resources.Level_L;
                            break;
                    }
                    // Any other grade, including the default 0 of a record whose grade was never
                    // set, matches no case and returns null, so callers showing the icon must
                    // allow for no image.
                    return image;
                }
            }
    }
}
