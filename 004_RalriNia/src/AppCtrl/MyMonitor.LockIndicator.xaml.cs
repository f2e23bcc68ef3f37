/*
 * Turns the lock flags held by the laser object into one red or green lock indicator with a
 * caption in the current language, and requests the unlock dialog for the first lock found.
 * Refresh_Alarm_LockFlag reads mainBoard_AlarmTimes and the alarmTimes entries for the system and
 * for modules 1 to 12, and it writes the is_Lock field.
 */
using System.Windows.Controls;
using DradaVan;
using RalriNia;

namespace RalriNia.AppCtrl
{
    using DradaVan = global::DradaVan.DradaVan;

    /// <summary>
    /// MyMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class MyMonitor : UserControl
    {
        /// <summary>
        /// Maps the lock flags to one indicator state. The else-if chain is a fixed priority order,
        /// and only the first set flag is shown and passed to the unlock dialog. The order is: main
        /// board forward, back, QBHT; then system forward, back, QBHT; then forward for all twelve
        /// modules, back for all twelve, and QBHT for all twelve. If both module 3 forward and
        /// module 1 back are set, module 3 forward wins because every module's forward flag is
        /// checked before any back flag. Reordering the branches changes which cause the operator
        /// sees and unlocks first.
        /// </summary>
        private void Refresh_Alarm_LockFlag()
        {
            // Dispatcher.Invoke runs the body on the UI thread and blocks the caller until it
            // finishes. The LED control and its Text may only be touched from that thread, and
            // is_Lock is written in the same pass as the indicator.
            this.Dispatcher.Invoke(() =>
            {
                // is_Lock is set before the chain and cleared only in the final else branch. After
                // this call it is true exactly when one of the flags below was found set, so it
                // always agrees with the indicator color.
                is_Lock = true;
                {
                    // The main board flags come from mainBoard_AlarmTimes rather than the
                    // alarmTimes table, so they are read separately and ahead of every ModuleEnum
                    // entry.
                    if (FiberLaser.mainBoard_AlarmTimes.Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // Every locked branch does the same three steps: red LED, a
                        // language-specific caption, then the unlock dialog for the same module
                        // and cause. A new branch needs all three, or the caption and dialog will
                        // describe different locks.
                        myLED_Locked.Red();
                        // MainWindow.isEnglish is read on every refresh, so a language switch
                        // reaches the caption the next time this method runs.
                        if (MainWindow.isEnglish)
                        {
                            // The main board captions name both the source and the cause, so each
                            // of the three main board branches shows a different caption.
                            myLED_Locked.Text = "Locked(MB-Fwd)";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机(主控板-前向光)";
                        }
                        // The second argument encodes the cause the same way in every branch: 0
                        // for forward light, 1 for back-reflected light, 2 for QBHT. The dialog
                        // therefore learns the cause only from this number.
                        ShowUnlockWindow( DradaVan.ModuleEnum.MainCtrlBoard, 0);
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.Bwd_LockFlag == true)
                    {
                        // This branch is reached only when the main board forward flag is not
                        // true, so a main board back-reflection lock stays hidden while its
                        // forward lock is set.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked(MB-Bwd)";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机(主控板-回光)";
                        }
                        // The system branches below pass the same cause numbers but with ALL in
                        // place of MainCtrlBoard.
                        ShowUnlockWindow(DradaVan.ModuleEnum.MainCtrlBoard, 1);
                    }
                    else if (FiberLaser.mainBoard_AlarmTimes.QBHT_LockFlag == true)
                    {
                        // QBHT is the last main board cause checked, so it shows only when neither
                        // main board light lock is set.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked(MB-QBHT)";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机(主控板-QBHT)";
                        }
                        // Each refresh that finds a lock calls ShowUnlockWindow again with the
                        // same module and cause. If a higher-priority flag becomes set, the next
                        // refresh passes different arguments.
                        ShowUnlockWindow(DradaVan.ModuleEnum.MainCtrlBoard, 2);
                    }

                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // The system lock state is the alarmTimes entry keyed ModuleEnum.ALL, in
                        // the same table as the modules. It is checked only after all three main
                        // board flags are found not true.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            // The system captions carry no "MB-" prefix, which is the only thing
                            // separating them on screen from the main board captions for the same
                            // cause.
                            myLED_Locked.Text = "Locked(Fwd)";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机(前向光)";
                        }
                        // Passing ALL gives the dialog the system entry rather than any single
                        // module.
                        ShowUnlockWindow(DradaVan.ModuleEnum.ALL, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked(Bwd)";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机(回光)";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.ALL, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.ALL].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked(QBHT)";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机(QBHT)";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.ALL, 2);
                    }


                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_1].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // When nothing is locked, every check runs: three main board flags and
                        // thirty-nine alarmTimes flags, three each for ALL and for all twelve
                        // modules. The table must therefore answer for each of those keys,
                        // whatever number of modules the machine has.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            // Module captions use full-width parentheses in both languages, unlike
                            // the ASCII parentheses in the main board and system captions. This
                            // changes only the displayed text.
                            myLED_Locked.Text = "Locked（mod1）";
                        }
                        else
                        {
                            // The number in the Chinese caption matches the enum member, Module_1
                            // to 模块1.
                            myLED_Locked.Text = "锁机（模块1）";
                        }
                        // The module captions name only the module and not the cause. The forward,
                        // back and QBHT branches for one module show the same text and differ only
                        // in the number passed here.
                        ShowUnlockWindow (DradaVan.ModuleEnum.Module_1, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_2].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // Module 2 forward is checked only after module 1 forward, so when several
                        // modules have forward locks, the lowest module number is the one shown.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod2）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块2）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_2, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_3].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod3）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块3）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_3, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_4].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod4）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块4）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_4, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_5].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod5）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块5）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_5, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_6].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod6）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块6）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_6, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_7].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod7）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块7）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_7, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_8].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod8）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块8）";
                        }
                        ShowUnlockWindow (DradaVan.ModuleEnum.Module_8, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_9].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod9）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块9）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_9, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_10].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod10）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块10）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_10, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_11].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod11）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块11）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_11, 0);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_12].Fwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod12）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块12）";
                        }
                        // Module 12 forward is the last forward check. A module that has only a
                        // back or QBHT lock is reached after all twelve forward flags are found
                        // not true.
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_12, 0);
                    }

                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_1].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // The back-reflection checks start here, again in module order 1 to 12,
                        // and all pass cause 1.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            // This is the same text as the forward-light branch for module 1, so
                            // the operator cannot tell forward from back reflection by the caption
                            // alone.
                            myLED_Locked.Text = "Locked（mod1）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块1）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_1, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_2].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod2）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块2）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_2, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_3].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod3）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块3）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_3, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_4].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod4）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块4）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_4, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_5].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod5）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块5）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_5, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_6].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod6）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块6）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_6, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_7].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod7）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块7）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_7, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_8].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod8）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块8）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_8, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_9].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod9）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块9）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_9, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_10].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod10）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块10）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_10, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_11].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod11）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块11）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_11, 1);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_12].Bwd_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod12）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块12）";
                        }
                        // After module 12 back, the QBHT group follows in the same module order.
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_12, 1);
                    }

                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_1].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // Module QBHT flags are checked last of all. A module's QBHT lock shows
                        // only when no forward or back lock is set on the main board, the system
                        // or any module.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod1）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块1）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_1, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_2].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod2）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块2）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_2, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_3].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod3）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块3）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_3, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_4].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod4）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块4）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_4, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_5].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod5）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块5）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_5, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_6].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod6）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块6）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_6, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_7].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod7）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块7）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_7, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_8].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod8）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块8）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_8, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_9].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod9）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块9）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_9, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_10].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod10）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块10）";
                        }
                        ShowUnlockWindow(DradaVan.ModuleEnum.Module_10, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_11].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod11）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块11）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_11, 2);
                    }
                    else if (FiberLaser.alarmTimes[DradaVan.ModuleEnum.Module_12].QBHT_LockFlag == true)           //锁机变红色  解锁变绿色
                    {
                        // To keep forward before back before QBHT, another module needs a branch
                        // at the end of each of the three module groups, not one branch appended
                        // after this one.
                        myLED_Locked.Red();
                        if (MainWindow.isEnglish)
                        {
                            myLED_Locked.Text = "Locked（mod12）";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机（模块12）";
                        }
                        ShowUnlockWindow( DradaVan.ModuleEnum.Module_12, 2);
                    }
                    else
                    {
                        // This is the only branch that clears is_Lock and turns the LED green, and
                        // it never calls ShowUnlockWindow.
                        is_Lock = false;
                        myLED_Locked.Green();
                        if (MainWindow.isEnglish)
                        {
                            // The caption stays "Locked" even in the unlocked state. The green
                            // color alone signals that nothing is locked, so the text here is a
                            // label rather than a status.
                            myLED_Locked.Text = "Locked";
                        }
                        else
                        {
                            myLED_Locked.Text = "锁机";
                        }
                    }
                }
            });
        }
    }
}
