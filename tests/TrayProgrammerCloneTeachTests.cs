using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BralaVex;
using BriroMex;
using BriroMexPort;
using SelreRo;
using TrayProgrammer.Controls;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
	/// <summary>
	/// TrayProgrammer's Clone and Teach tabs through their own controls, against the tray stand-in
	/// (a tray, or the Rp1 for Teach), with a TrayProgrammer.mdb in a new folder. Modal dialogs
	/// are answered as a user would, by a timer on the test's thread.
	/// </summary>
	public class TrayProgrammerCloneTeachTests : IDisposable
	{
		readonly string m_Folder = Path.Combine(Path.GetTempPath(), "tpclone-" + Guid.NewGuid().ToString("N"));
		readonly string m_OldDBPath = new CytaVel.RegistrySettings().DBPath;
		readonly Timer m_Timer = new Timer();
		Func<Form, bool> m_Answer = delegate { return false; };
		readonly ArrayList m_Messages = new ArrayList();
		readonly ArrayList m_Warnings = new ArrayList();
		CommunicationPortCollection m_Ports;
		readonly ArrayList m_SensorPorts = new ArrayList();

		// the Windows stand-in's FlashWindow: with FALSE it clears the flash and tells whether it was on
		[DllImport("libuser32.so")]
		static extern int FlashWindow(int hwnd, int bInvert);

		public TrayProgrammerCloneTeachTests()
		{
			Directory.CreateDirectory(m_Folder);
			TrayProgrammerDataTests.UseDatabase(Path.Combine(m_Folder, "TrayProgrammer.mdb"));
			// message boxes are noted and closed, a clone warning is noted and accepted
			m_Timer.Interval = 50;
			m_Timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!form.Visible || m_Answer(form))
						continue;
					if (form.GetType().Name == "MessageBoxForm")
					{
						// Mono's message box draws its text, kept in this field
						m_Messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
						form.Close();
					}
					else if (form.GetType().Name == "ExitQuestion")
						form.AcceptButton.PerformClick();
					else if (form.GetType().Name == "FormCloneWarning")
					{
						m_Warnings.Add(Find<TextBox>(form, "textBoxDetails").Text);
						Find<Button>(form, "buttonOK").PerformClick();
					}
				}
			};
			m_Timer.Start();
		}

		public void Dispose()
		{
			m_Timer.Dispose();
			if (m_Ports != null)
			{
				// closed, so that their link timers stop (a port whose link check is only
				// switched off runs the message loop on a pool thread, and Mono's main thread
				// then waits for its X events in vain)
				foreach (SensorPort port in m_SensorPorts)
					port.Close();
				m_Ports.Item(0).DetapeldaTia();
			}
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				form.Close();
			TrayProgrammerDataTests.UseDatabase(m_OldDBPath);
			Directory.Delete(m_Folder, true);
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return parent.Controls.Find(name, true).OfType<T>().First();
		}

		// the stand-in's sensor ports, once each holds its sensor
		ArrayList SensorPorts()
		{
			m_Ports = new CommunicationPortCollection("1", new Hashtable());
			m_Ports.Item(0).AttapeldaTia(m_SensorPorts);
			for (int i = 0; i < 300 && m_SensorPorts.Cast<SensorPort>().Any(p => p.Sensor == null); i++)
				Thread.Sleep(100);
			Assert.DoesNotContain(m_SensorPorts.Cast<SensorPort>(), p => p.Sensor == null);
			return m_SensorPorts;
		}

		static SensorPort Port(ArrayList ports, int slot)
		{
			return ports.Cast<SensorPort>().First(p => p.TraySlot == slot);
		}

		// a configuration value read from the sensor itself
		static string SensorValue(SensorPort port, EMemoryID id)
		{
			Sensor sensor = new Sensor(port, 0u);
			Assert.True(sensor.SensorToMap(EModes.eCONFIG));
			return sensor.SensorMap.RawValue(id);
		}

		static void Program(SensorPort port, EMemoryID id, string value)
		{
			Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));
			port.SensorMap.Value(id, value);
			Assert.True(port.SaveSensorMap(EModes.eCONFIG));
			Assert.True(port.Flash());
		}

		// the Clone tab with its rows for these ports
		static UCClone ShowClone(ArrayList ports)
		{
			Form host = new Form();
			host.Size = new System.Drawing.Size(640, 440);
			UCClone clone = new UCClone();
			host.Controls.Add(clone);
			host.Show();
			clone.SensorPorts = ports;
			Application.DoEvents();
			return clone;
		}

		static void Check<T>(UCClone clone, string row) where T : ButtonBase
		{
			T button = Find<T>(clone, row);
			if (button is RadioButton)
				((RadioButton)(object)button).Checked = true;
			else
				((CheckBox)(object)button).Checked = true;
			Application.DoEvents();
		}

		static void StartCloning(UCClone clone)
		{
			Find<Button>(clone, "buttonClone").PerformClick();
			Application.DoEvents();
		}

		[Fact]
		public void CloneFromOneSensorToTheOthersWarnsThenFlashes()
		{
			using (new TrayRun("tp-clone", "--slots 3"))
			{
				ArrayList ports = SensorPorts();
				Program(Port(ports, 1), EMemoryID.OPRANGE1RST, "2345");
				UCClone clone = ShowClone(ports);
				Check<RadioButton>(clone, Port(ports, 1).PortDescription);
				Check<CheckBox>(clone, Port(ports, 2).PortDescription);
				Check<CheckBox>(clone, Port(ports, 3).PortDescription);
				StartCloning(clone);

				// sensors alike clone without a warning
				Assert.Empty(m_Warnings);
				Assert.Equal(new object[] { ZalvaRel.CyneNo.ResString(145) }, m_Messages.ToArray());
				Assert.Equal("2345", SensorValue(Port(ports, 2), EMemoryID.OPRANGE1RST));
				Assert.Equal("2345", SensorValue(Port(ports, 3), EMemoryID.OPRANGE1RST));
				// the flashes at the end leave the window flashing
				Assert.Equal(1, FlashWindow(clone.Handle.ToInt32(), 0));
			}
		}
			// a sensor image file saved by the library, as another TrayProgrammer would save it
		string SensorFile(EModelType model, uint serialNumber)
		{
			Sensor sensor = new Sensor(null, ESensorType.G4, model, EVoltageType.DC, 20, 0u);
			sensor.SensorMap.Value(EMemoryID.SWREV, "68");
			sensor.SensorMap.Value(EMemoryID.SERIALNUMBER, serialNumber.ToString());
			sensor.SensorMap.Value(EMemoryID.OPRANGE1RST, "2345");
			string file = Path.Combine(m_Folder, model + "-" + serialNumber + ".ipx2");
			Assert.True(sensor.SerializeSensor(file));
			return file;
		}

		[Fact]
		public void CloneToAnIpx2FileAndFromOne()
		{
			using (new TrayRun("tp-clone", "--slots 2"))
			{
				ArrayList ports = SensorPorts();
				Program(Port(ports, 1), EMemoryID.OPRANGE1RST, "2345");
				string file = Path.Combine(m_Folder, "Stn1.ipx2");
				m_Answer = f => TrayProgrammerDataTests.AnswerFile(f, file);
				UCClone clone = ShowClone(ports);
				Check<RadioButton>(clone, Port(ports, 1).PortDescription);
				Check<CheckBox>(clone, "Sensor.ipx2");
				StartCloning(clone);
				Assert.True(File.Exists(file));

				// the file is the source for the sensor in slot 2
				Find<Button>(clone, "buttonReselect").PerformClick();
				Check<RadioButton>(clone, "Sensor.ipx2");
				Check<CheckBox>(clone, Port(ports, 2).PortDescription);
				StartCloning(clone);
				Assert.Equal(new object[] { ZalvaRel.CyneNo.ResString(145), ZalvaRel.CyneNo.ResString(145) }, m_Messages.ToArray());
				Assert.Equal("2345", SensorValue(Port(ports, 2), EMemoryID.OPRANGE1RST));
			}
		}

		[Fact]
		public void IncompatibleCloneCancelledAtItsWarningLeavesTheSensor()
		{
			using (new TrayRun("tp-clone", "--slots 1"))
			{
				ArrayList ports = SensorPorts();
				string before = SensorValue(Port(ports, 1), EMemoryID.OPRANGE1RST);
				string file = SensorFile(EModelType.e30S, 77);
				m_Answer = delegate(Form f)
				{
					if (f.GetType().Name != "FormCloneWarning")
						return TrayProgrammerDataTests.AnswerFile(f, file);
					m_Warnings.Add(Find<TextBox>(f, "textBoxDetails").Text);
					Find<Button>(f, "buttonCancel").PerformClick();
					return true;
				};
				UCClone clone = ShowClone(ports);
				Check<RadioButton>(clone, "Sensor.ipx2");
				Check<CheckBox>(clone, Port(ports, 1).PortDescription);
				StartCloning(clone);
				Assert.Contains("Incompatible models", (string)m_Warnings[0]);
				Assert.Equal(new object[] { ZalvaRel.CyneNo.ResString(528) }, m_Messages.ToArray());
				Assert.Equal(before, SensorValue(Port(ports, 1), EMemoryID.OPRANGE1RST));
			}
		}

		[Fact]
		public void SuperUserCloneGivesASensorWithoutSerialNumberTheCountersNext()
		{
			string key = (string)typeof(CytaVel.RegistrySettings).GetField("sWindowKEY", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new CytaVel.RegistrySettings());
			using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey(key))
				settings.SetValue("UserAccessLevel", (int)EPassword.eDEVELOPER2);
			try
			{
				using (new TrayRun("tp-clone", "--slots 2 --image " + SensorFile(EModelType.e18S, 0)))
				{
					ArrayList ports = SensorPorts();
					UCClone clone = ShowClone(ports);
					PropertyInfo counter = typeof(UCClone).GetProperty("DBSerialNumber", BindingFlags.NonPublic | BindingFlags.Instance);
					Check<RadioButton>(clone, Port(ports, 1).PortDescription);
					Check<CheckBox>(clone, Port(ports, 2).PortDescription);
					StartCloning(clone);
					Assert.Equal("1001", SensorValue(Port(ports, 2), EMemoryID.SERIALNUMBER));
					Assert.Equal("0", SensorValue(Port(ports, 1), EMemoryID.SERIALNUMBER));
					// a new Clone tab reads the counter from the database
					Assert.Equal(1001, counter.GetValue(ShowClone(ports)));
				}
			}
			finally
			{
				using (Microsoft.Win32.RegistryKey settings = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE").CreateSubKey(key))
					settings.DeleteValue("UserAccessLevel", false);
			}
		}

		static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// TrayProgrammer started as the README says; once its sensors are linked, 'job' is called
		// on each tick until it returns true, then File > Exit. A program still running 30 s
		// later is left through its context, and fails the test.
		static void RunMain(int sensors, Func<Form, ArrayList, bool> job)
		{
			Type mainForm = typeof(TrayProgrammer.MainForm);
			bool busy = false, closing = false, stuck = false;
			DateTime end = DateTime.Now.AddSeconds(120);
			Timer check = new Timer();
			check.Interval = 200;
			check.Tick += delegate
			{
				if (closing && DateTime.Now > end)
				{
					stuck = true;
					ApplicationContext context = (ApplicationContext)mainForm.GetField("gContext", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
					context.MainForm = null;
					context.ExitThread();
					return;
				}
				Form main = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == mainForm);
				if (main == null || busy || closing)
					return;
				// the tips and registration questions that follow 10 s after start are not part of this
				((Timer)Field(main, "timerShowTips")).Enabled = false;
				ArrayList ports = (ArrayList)Field(main, "m_SensorPorts");
				busy = true;
				if ((ports.Count == sensors && ports.Cast<SensorPort>().All(p => p.Sensor != null && p.IsSensorLinked) && job(main, ports))
					|| DateTime.Now > end)
				{
					closing = true;
					end = DateTime.Now.AddSeconds(30);
					main.BeginInvoke(new MethodInvoker(((MenuItem)Field(main, "menuItemFileExit")).PerformClick));
				}
				busy = false;
			};
			check.Start();
			try
			{
				mainForm.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { "NOSPLASH" } });
			}
			finally
			{
				check.Stop();
				TrayProgrammerRun.FreeInstance();
			}
			Assert.False(stuck, "TrayProgrammer did not end after File > Exit");
		}

		[Fact]
		public void FileImportOfAnIpx2FileClonesIt()
		{
			string file = SensorFile(EModelType.e18S, 4711);
			string copied = null;
			int flashing = 0;
			using (new TrayRun("tp-clone", "--slots 1"))
			{
				RunMain(1, delegate(Form main, ArrayList ports)
				{
					m_Answer = f => TrayProgrammerDataTests.AnswerFile(f, file);
					((MenuItem)Field(main, "menuItemFileOpen")).PerformClick();
					UCClone clone = (UCClone)Field(main, "ucClone1");
					Check<CheckBox>(clone, Port(ports, 1).PortDescription);
					StartCloning(clone);
					copied = SensorValue(Port(ports, 1), EMemoryID.OPRANGE1RST);
					flashing = FlashWindow(clone.Handle.ToInt32(), 0);
					return true;
				});
			}
			Assert.Equal(new object[] { ZalvaRel.CyneNo.ResString(145) }, m_Messages.ToArray());
			Assert.Equal("2345", copied);
			Assert.Equal(1, flashing);
		}

		[Fact]
		public void TrayButtonClonesSlotOneToTwo()
		{
			CytaVel.RegistrySettings settings = new CytaVel.RegistrySettings();
			settings.ButtonMode = (int)EButtonMode.e1To2;
			settings.SaveSettings();
			string copied = null;
			int flashing = 0;
			try
			{
				using (TrayRun tray = new TrayRun("tp-clone", "--slots 2"))
				{
					RunMain(2, delegate(Form main, ArrayList ports)
					{
						if (copied == null)
						{
							Program(Port(ports, 1), EMemoryID.OPRANGE1RST, "2345");
							copied = "";
							File.WriteAllText(Path.Combine(tray.Folder, "button"), "");
						}
						// the clone has ended when its message was shown and the tray is free again
						if (m_Messages.Count == 0 || (int)Field(main, "m_CloneTray") != 0)
							return false;
						copied = SensorValue(Port(ports, 2), EMemoryID.OPRANGE1RST);
						flashing = FlashWindow(((Control)Field(main, "ucClone1")).Handle.ToInt32(), 0);
						return true;
					});
				}
			}
			finally
			{
				settings.ButtonMode = (int)EButtonMode.None;
				settings.SaveSettings();
			}
			Assert.Equal(new object[] { ZalvaRel.CyneNo.ResString(145) }, m_Messages.ToArray());
			Assert.Equal("2345", copied);
			Assert.Equal(1, flashing);
		}

		/// <summary>
		/// With no destination in the tray, each press of its button says so.
		/// </summary>
		[Fact]
		public void TrayButtonWithoutADestinationSaysSoAtEachPress()
		{
			CytaVel.RegistrySettings settings = new CytaVel.RegistrySettings();
			settings.ButtonMode = (int)EButtonMode.e1To2;
			settings.SaveSettings();
			string none = ZalvaRel.CyneNo.ResString(167);
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			int presses = 0;
			DateTime released = DateTime.MinValue;
			try
			{
				using (TrayRun tray = new TrayRun("tp-clone", "--slots 1"))
				{
					RunMain(1, delegate(Form main, ArrayList ports)
					{
						if (presses == 0)
							((UCClone)Field(main, "ucClone1")).StatusTextChange += texts.Add;
						else if (texts.Count(t => t == none) < presses)
							return false;
						if (presses == 2)
							return true;
						// the tray reports a change of its button (polled every 2.5 s): the
						// button is let go before it is pressed again
						if (DateTime.Now < released)
							return false;
						presses++;
						File.WriteAllText(Path.Combine(tray.Folder, "button"), "");
						released = DateTime.Now.AddSeconds(6);
						return false;
					});
				}
			}
			finally
			{
				settings.ButtonMode = (int)EButtonMode.None;
				settings.SaveSettings();
			}
			Assert.Equal(2, texts.Count(t => t == none));
		}

		// a teach control on the Teach tab's wizard area, for this port
		static ucBase ShowTeach(string control, SensorPort port)
		{
			Form host = new Form();
			host.Size = new System.Drawing.Size(320, 420);
			ucBase teach = (ucBase)Activator.CreateInstance(typeof(ucBase).Assembly.GetType("TrayProgrammer.Controls." + control), true);
			teach.Dock = DockStyle.Fill;
			host.Controls.Add(teach);
			host.Show();
			teach.Sensorport = port;
			Application.DoEvents();
			return teach;
		}

		// Next at each step; a step that teaches waits for the Rp1 to leave the sensor's face, so
		// it is lifted meanwhile, and put back for the next step. True when the teach ends in OK;
		// 'texts' gets each instruction the user is shown.
		static bool Teach(ucBase teach, SensorPort port, string folder, ArrayList texts)
		{
			string lifted = Path.Combine(folder, "detached");
			Button next = Find<Button>(teach, "buttonNext");
			Button ok = Find<Button>(teach, "buttonOk");
			Label text = Find<Label>(teach, "m_labelObjectText");
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!ok.Visible && DateTime.Now < end)
			{
				Application.DoEvents();
				if (!next.Visible || !next.Enabled)
				{
					Thread.Sleep(50);
					continue;
				}
				texts.Add(text.Text);
				Thread lift = new Thread(delegate() { Thread.Sleep(1500); texts.Add(text.Text); File.WriteAllText(lifted, ""); });
				lift.Start();
				next.PerformClick();
				lift.Join();
				File.Delete(lifted);
			}
			texts.Add(text.Text);
			return ok.Visible;
		}

		[Theory]
		[InlineData("buttonTeachSensingRange", "ucTeachSensingRangeAndHysteresis1")]
		[InlineData("buttonteachPositionSensing", "ucTeachPositionSensing1")]
		[InlineData("buttonTeachBandSensing", "ucTeachBandSensing1")]
		[InlineData("buttonTeachBackgroundRejection", "ucTeachBackgroundRejection1")]
		[InlineData("buttonTeachRecalibrateMaxRange", "ucRecalibrateMaxRange1")]
		public void TeachOverTheRp1RunsToItsEnd(string button, string control)
		{
			ArrayList texts = new ArrayList();
			bool ended = false;
			int nextTop = 0, okTop = 0, okBelow = 0;
			using (TrayRun rp1 = new TrayRun("tp-teach", "--mode rp1"))
			{
				RunMain(1, delegate(Form main, ArrayList ports)
				{
					// Supervisor mode, the Teach tab, its sensor, then the teach's button
					((MenuItem)Field(main, "menuItemViewSuper")).PerformClick();
					((TabControl)Field(main, "tabControl1")).SelectedIndex = 3;
					Application.DoEvents();
					((ComboBox)Field(main, "comboBoxTeabriroMexs")).SelectedIndex = 1;
					((Button)Field(main, button)).PerformClick();
					ucBase teach = (ucBase)Field(main, control);
					ended = Teach(teach, (SensorPort)ports[0], rp1.Folder, texts);
					Button ok = Find<Button>(teach, "buttonOk");
					nextTop = Find<Button>(teach, "buttonNext").Top;
					okTop = ok.Top;
					okBelow = ok.Bottom - ok.Parent.ClientSize.Height;
					return true;
				});
			}
			Assert.True(ended);
			Assert.Empty(m_Messages);
			// every step has its instruction, and OK ends in Next's place, within the wizard
			Assert.DoesNotContain(texts.Cast<string>(), string.IsNullOrEmpty);
			Assert.Equal(nextTop, okTop);
			Assert.True(okBelow <= 0);
		}

		/// <summary>
		/// Over the Rp1, Recalibrate's Next follows the link: gone while the Rp1 is off the
		/// sensor's face, offered again once it is back. With no teach running, a sensor that goes
		/// loses its selection on the Teach tab, so that no teach opens on it.
		/// </summary>
		[Fact]
		public void RecalibrateFollowsTheRp1sLinkAndALostSensorIsNotOffered()
		{
			bool[] seen = null;
			using (TrayRun rp1 = new TrayRun("tp-teach", "--mode rp1"))
			{
				string lifted = Path.Combine(rp1.Folder, "detached");
				RunMain(1, delegate(Form main, ArrayList ports)
				{
					((MenuItem)Field(main, "menuItemViewSuper")).PerformClick();
					((TabControl)Field(main, "tabControl1")).SelectedIndex = 3;
					Application.DoEvents();
					ComboBox sensors = (ComboBox)Field(main, "comboBoxTeabriroMexs");
					sensors.SelectedIndex = 1;
					((Button)Field(main, "buttonTeachRecalibrateMaxRange")).PerformClick();
					ucBase teach = (ucBase)Field(main, "ucRecalibrateMaxRange1");
					Button next = Find<Button>(teach, "buttonNext");
					bool offered = next.Enabled;
					File.WriteAllText(lifted, "");
					bool withdrawn = ObbevexRp1.WaitFor(() => !next.Enabled, 20);
					File.Delete(lifted);
					bool back = ObbevexRp1.WaitFor(() => next.Enabled, 20);
					// Cancel, the sensor picked again, then taken away
					Find<Button>(teach, "buttonBack").PerformClick();
					sensors.SelectedIndex = 1;
					Control teaches = (Control)Field(main, "groupBoxTeach");
					bool open = teaches.Enabled;
					File.WriteAllText(lifted, "");
					bool closed = ObbevexRp1.WaitFor(() => !teaches.Enabled, 20);
					File.Delete(lifted);
					seen = new[] { offered, withdrawn, back, open, closed };
					return true;
				});
			}
			Assert.Equal(new[] { true, true, true, true, true }, seen);
		}

		[Fact]
		public void TeachOfALockedSensorFailsAndStartsOver()
		{
			using (TrayRun rp1 = new TrayRun("tp-teach", "--mode rp1"))
			{
				SensorPort port = (SensorPort)SensorPorts()[0];
				Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));
				ucBase teach = ShowTeach("UCTeachBackgroundRejection", port);
				// link polling would unlock it again
				port.LinkChecking = false;
				Assert.Equal(0, port.SetLockout());
				Find<Button>(teach, "buttonNext").PerformClick();
				Application.DoEvents();
				Assert.Equal(new object[] { ZalvaRel.CyneNo.ResString(10116) }, m_Messages.ToArray());
				Assert.False(Find<Button>(teach, "buttonOk").Visible);
				Assert.Equal(1, Find<NumericUpDown>(teach, "numericUpDownTeachStep").Value);
			}
		}

		// The step that teaches fails on the locked sensor; its Back leads to the first step.
		[Theory]
		[InlineData("UCTeachSensingRangeAndHysteresis")]
		[InlineData("UCTeachBandSensing")]
		[InlineData("UCTeachPositionSensing")]
		[InlineData("UCRecalibrateMaxRange")]
		public void TeachStepThatFailsOffersBack(string control)
		{
			using (TrayRun rp1 = new TrayRun("tp-teach", "--mode rp1"))
			{
				SensorPort port = (SensorPort)SensorPorts()[0];
				Assert.Equal(0, port.LoadSensorMap(EModes.eCONFIG));
				ucBase teach = ShowTeach(control, port);
				port.LinkChecking = false;
				Assert.Equal(0, port.SetLockout());
				Find<Button>(teach, "buttonNext").PerformClick();
				Application.DoEvents();
				Button back = Find<Button>(teach, "buttonBack");
				Assert.True(back.Visible && back.Enabled);
				back.PerformClick();
				Assert.Equal(1, Find<NumericUpDown>(teach, "numericUpDownTeachStep").Value);
			}
		}
	}
}
