/*
 * Edits one CAN message channel: its message ID, its rate, a changed-data flag, and up to two data
 * items packed into an eight-byte payload, drawn as a bar of eight cells. The control works on its
 * own unmanaged copy of the channel record. Each data slot is 16 bytes from offset 8, with the
 * data ID at slot+8 and the type word at slot+12. The dialogs write straight into those slots, and
 * draw_bar repaints the bar after each change and raises update_selection. validate and bitspersec
 * read the result, and get_cfg copies it out to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace tran_ctrls
{
    using Bitmap = System.Drawing.Bitmap;
    using Brush = System.Drawing.Brush;
    using Font = System.Drawing.Font;
    using Graphics = System.Drawing.Graphics;
    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;
    using RectangleF = System.Drawing.RectangleF;
    using Size = System.Drawing.Size;
    using SizeF = System.Drawing.SizeF;
    using SolidBrush = System.Drawing.SolidBrush;
    using StringAlignment = System.Drawing.StringAlignment;
    using StringFormat = System.Drawing.StringFormat;
    using CheckBox = System.Windows.Forms.CheckBox;
    using EventArgs = System.EventArgs;
    using Keys = System.Windows.Forms.Keys;
    using Label = System.Windows.Forms.Label;
    using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
    using PictureBox = System.Windows.Forms.PictureBox;

	/// <summary>
	/// CAN v2 channel rates: each rate is its records per second, SampleRate (0) triggers from
	/// the internal capture, and the negative codes are never a rate.
	/// </summary>
	public enum canbus_freq
	{
		errorstate = -2, RTR = -1, SampleRate = 0,
		RPS1000 = 1000, RPS500 = 500, RPS200 = 200, RPS100 = 100, RPS50 = 50,
		RPS20 = 20, RPS10 = 10, RPS5 = 5, RPS2 = 2, RPS1 = 1
	}

	public partial class canbus_chan_v2_ctrl : UserControl
	{
		private bool enhanced_id_on;
		/// <summary>
		/// Parallel to freq_cb.Items, index for index, so a combo index reads its rate straight
		/// from this list.
		/// </summary>
		private List<canbus_freq> lookupfreq;
		private uint ch;

		/// <summary>
		/// Eight cells, one per payload byte, laid out across pkt_pb.
		/// </summary>
		private RectangleF[] rectbyte;
		/// <summary>
		/// One selection flag per data slot, indexed like the slots.
		/// </summary>
		private bool[] selecteditem;

		/// <summary>
		/// Owned unmanaged copy of the record; it is null once the control is disposed.
		/// </summary>
		private unsafe candat_ch_tmp_v2 * can_ch;

		/// <summary>
		/// Raised at the end of every draw_bar and after every rate change, so listeners can
		/// recompute totals such as bitspersec.
		/// </summary>
		public event EventHandler update_selection;

		protected void raise_update_selection (object sender, System.EventArgs e)
		{
			update_selection?.Invoke(sender, e);
		}

		/// <summary>
		/// The control keeps its own copy of the channel record, zeroed when src is null, and frees
		/// it when disposed. The rates are listed from the highest down, then SampleRate and RTR,
		/// the order freq_from_val needs.
		/// </summary>
		public unsafe canbus_chan_v2_ctrl (candat_ch_tmp_v2 * src)
		{
			// This must run first, because add_freq fills freq_cb and generate_bar_artifacts reads
			// pkt_pb's size.
			InitializeComponent();
			can_ch = (candat_ch_tmp_v2 *)Marshal.AllocHGlobal(sizeof(candat_ch_tmp_v2));
			*can_ch = src != null ? *src : new candat_ch_tmp_v2();
			Disposed += canbus_chan_v2_ctrl_Disposed;
			lookupfreq = new List<canbus_freq>();
			foreach (canbus_freq fval in ((canbus_freq[])Enum.GetValues(typeof(canbus_freq))).OrderByDescending(f => (int)f))
				add_freq(fval);
			generate_bar_artifacts();
			// With a null src, no rate is selected, so freq reads errorstate until the user picks
			// one. A src rate that matches no entry also leaves the selection empty.
			if (src != null)
			{
				mb_id = (int)src->Canid;
				freq = (canbus_freq)src->freq;
				// Flag bit 0x0001 sends on changed data only.
				changed_data_flag = (src->flags & 1) != 0;
			}
		}

		private unsafe void canbus_chan_v2_ctrl_Disposed (object sender, EventArgs e)
		{
			Marshal.FreeHGlobal((IntPtr)can_ch);
			can_ch = null;
		}

		/// <summary>
		/// errorstate is never listed, and every other value adds one list entry and one combo item
		/// together, which keeps the indices aligned.
		/// </summary>
		private void add_freq (canbus_freq fval)
		{
			if (fval != canbus_freq.errorstate)
			{
				lookupfreq.Add(fval);
				if (fval != canbus_freq.RTR)
				{
					if (fval != canbus_freq.SampleRate)
					{
						freq_cb.Items.Add(((uint)fval).ToString());
					}
					else
					{
						freq_cb.Items.Add("Trigger from internal capture");
					}
				}
				else
				{
					freq_cb.Items.Add("Remote Frame Request");
				}
			}
		}

		public uint channel_num
		{
			get
			{
				return ch;
			}

			set
			{
				ch = value;
				ch_lab.Text = "CH" + value.ToString();
				// Stacks channel controls vertically, one pixel closer per step, so that
				// neighbouring borders overlap; with the designed height of 90, ch 2 lands at y
				// 178.
				Location = new Point(0, Height * (int)ch - (int)ch);
			}
		}

		/// <summary>
		/// The same flag selects the ID range in mb_id and the frame overhead in bitspersec.
		/// </summary>
		public bool enhanced_id
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return enhanced_id_on;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				enhanced_id_on = value;
			}
		}

		/// <summary>
		/// Cells leave a one-pixel margin; for the designed 642x32 box each cell is 80 by 30, and
		/// cell i starts at x 80i+1.
		/// </summary>
		private void generate_bar_artifacts ()
		{
			float cell_height = pkt_pb.Height - 2;
			float cell_width = (float)((pkt_pb.Width - 2) * 0.125);
			rectbyte = new RectangleF[8];
			int cell = 0;
			do
			{
				rectbyte[cell] = new RectangleF(cell * cell_width + 1, 1, cell_width, cell_height);

				++cell;
			} while (cell < 8);

			selecteditem = new bool[2];
			int slot = 0;
			do
			{
				selecteditem[slot] = false;

				++slot;
			} while (slot < 2);
		}

		/// <summary>
		/// The lowest of bits 1, 2, 4 and 8 that is set picks the colour; a type with none of them
		/// draws black.
		/// </summary>
		public static Color get_item_color (uint datatype)
		{
			if ((datatype & 1U) != 0U)
				return Color.LightBlue;
			if ((datatype & 2U) != 0U)
				return Color.LightSalmon;
			if ((datatype & 4U) != 0U)
				return Color.LightGreen;
			if ((datatype & 8U) != 0U)
				return Color.LightYellow;
			return Color.Black;
		}

		/// <summary>
		/// Byte size of an item from its type word: bit 1 or 2 gives 4 and bit 4 gives 8. Otherwise
		/// bit 8 alone yields 4 through the shift, so type 8 gives 4, while types 0 and 16 give 0.
		/// </summary>
		private uint get_item_bytes (uint datatype)
		{
			if ((datatype & 1U) != 0U)
				return 4U;
			if ((datatype & 2U) != 0U)
				return 4U;
			if ((datatype & 4U) != 0U)
				return 8U;
			return (datatype >> 1) & 4U;
		}

		/// <summary>
		/// Adds the sizes taken from both slots' type words; for example, types 1 and 8 give 4+4 =
		/// 8 bytes.
		/// </summary>
		private unsafe uint get_bytes_used ()
		{
			int slot_offset = 0;
			uint bytes_used = 0U;
			do
			{
				bytes_used = get_item_bytes(*(ushort*)(slot_offset + (byte*)can_ch + 12)) + bytes_used;
				slot_offset += 16;
			} while (slot_offset < 32);

			return bytes_used;
		}

		/// <summary>
		/// Counts the slots whose data ID is nonzero; a zero ID marks an empty slot.
		/// </summary>
		private unsafe uint items_added ()
		{
			uint slots_left;
			byte* dataid = (byte *)can_ch + 8;
			uint count = 0U;
			slots_left = 2;
			do
			{
				if (*(int*)dataid != 0)
				{
					count++;
				}

				dataid += 16;
				--slots_left;
			} while (slots_left > 0);

			return count;
		}

		private void clear_selections ()
		{
			uint slot = 0U;
			do
			{
				selecteditem[slot] = false;
				++slot;
			} while (slot < 2);
		}

		private string gettext (uint dat)
		{
			return ANSCombo_CTRL.get_text(dat);
		}

		/// <summary>
		/// Builds a fresh bitmap on each call: all cells grey first, then the items from slot 0
		/// onward, each covering item_bytes cells from where the previous one ended. The loop stops
		/// at the first empty slot. When clear is true, the item selections are reset before
		/// drawing.
		/// </summary>
		private unsafe void draw_bar ([MarshalAs(UnmanagedType.U1)] bool clear)
		{
			Bitmap bmp = new Bitmap(pkt_pb.Width, pkt_pb.Height);
			Graphics g = Graphics.FromImage(bmp);
			Pen cell_pen = new Pen(Color.Black, 1f);
			Pen selected_pen = new Pen(Color.Black, 2f);
			Brush empty_brush = new SolidBrush(Color.DarkGray);
			Font marker_font = new Font("Arial", 8f, FontStyle.Bold);
			Font name_font = new Font("Arial", 10f, FontStyle.Bold);
			Brush text_brush = new SolidBrush(Color.Black);
			StringFormat centre_fmt = new StringFormat();
			StringFormat near_fmt = new StringFormat();
			StringFormat far_fmt = new StringFormat();			
			SizeF text_size = new SizeF();

			centre_fmt.LineAlignment = StringAlignment.Center;
			near_fmt.Alignment = StringAlignment.Near;
			near_fmt.LineAlignment = StringAlignment.Center;
			far_fmt.Alignment = StringAlignment.Far;
			far_fmt.LineAlignment = StringAlignment.Center;
			centre_fmt.Alignment = StringAlignment.Center;
			if (clear)
				clear_selections();
			g.FillRectangles(empty_brush, rectbyte);
			g.DrawRectangles(cell_pen, rectbyte);
			uint start_cell = 0U;
			uint slot = 0U;
			int slot_offset = 0;
			do
			{
				byte* slot_base = slot_offset + (byte *)can_ch;
				if (*(int*)(slot_base + 8) == 0)
				{
					break;
				}

				Brush item_brush = new SolidBrush(get_item_color(*(ushort*)(slot_base + 12)));
				uint item_bytes = get_item_bytes(*(ushort*)(slot_base + 12));
				uint cell = start_cell;
				while (cell < item_bytes + start_cell)
				{
					g.FillRectangle(item_brush, rectbyte[cell]);
					Rectangle cell_rect = Rectangle.Round(rectbyte[cell]);
					g.DrawRectangle(cell_pen, cell_rect);
					++cell;
				}

				// The width of the marker text is kept free so that the item name never covers the
				// MSB and LSB labels; a 4-byte item with 80-pixel cells is 320 pixels wide, minus
				// that width.
				text_size = g.MeasureString("MSB--LSB--", marker_font);
				float item_cells = item_bytes;
				double item_width = rectbyte[0].Width * item_cells;
				float name_room = (float)(item_width - text_size.Width);
				string name = gettext(*(uint*)(slot_base + 8));
				text_size = g.MeasureString(name, name_font);
				if (text_size.Width > name_room)
				{
					text_size.Width = name_room;
				}

				text_size.Height += 4;
				double cell_height = rectbyte[0].Height;
				// Centres the name box vertically in the cell and horizontally within the item's
				// span.
				float top = (float)((cell_height - text_size.Height) * 0.5);
				double name_inset = (item_width - text_size.Width) * 0.5;
				float left = rectbyte[start_cell].X + (float)name_inset;
				RectangleF name_rect = new RectangleF(left, top, text_size.Width, text_size.Height);
				g.FillRectangle(item_brush, name_rect);
				g.DrawString(name, name_font, text_brush, name_rect, centre_fmt);
				if (selecteditem[slot])
				{
					// A selected item gets a thick border around its whole span, not around each
					// cell.
					g.DrawRectangle(selected_pen, rectbyte[start_cell].X, rectbyte[0].Y, rectbyte[0].Width * item_cells, rectbyte[0].Height);
				}

				// Type bit 32 puts MSB in the leftmost cell; without it, LSB is on the left.
				if (item_bytes > 1)
				{
					if ((*(ushort*)(slot_base + 12) & 32) != 0)
					{
						g.DrawString("MSB", marker_font, text_brush, rectbyte[start_cell], near_fmt);
						g.DrawString("LSB", marker_font, text_brush, rectbyte[start_cell + item_bytes - 1], far_fmt);
					}
					else
					{
						g.DrawString("LSB", marker_font, text_brush, rectbyte[start_cell], near_fmt);
						g.DrawString("MSB", marker_font, text_brush, rectbyte[start_cell + item_bytes - 1], far_fmt);
					}
				}

				item_brush.Dispose();
				start_cell += item_bytes;
				++slot;
				slot_offset += 16;
			} while (slot_offset < 32);

			g.Dispose();
			cell_pen.Dispose();
			selected_pen.Dispose();
			empty_brush.Dispose();
			text_brush.Dispose();
			marker_font.Dispose();
			name_font.Dispose();
			near_fmt.Dispose();
			centre_fmt.Dispose();
			far_fmt.Dispose();
			// The old image is disposed only after the new one is assigned, so the picture box
			// never holds a disposed image.
			Image old_image = pkt_pb.Image;
			pkt_pb.Image = bmp;
			if (old_image != null)
				old_image.Dispose();
			raise_update_selection(this, new EventArgs());
		}

		private void canbus_chan_v2_Load (object sender, EventArgs e)
		{
			draw_bar(true);
		}

		/// <summary>
		/// Maps a pixel x to the slot drawn there, or to -1 past the last item. Positions count
		/// from cell width times bytes, without the one-pixel margin. Empty slots are skipped
		/// rather than ending the scan. With two 4-byte items and 80-pixel cells, x 0 to 319 is
		/// slot 0 and 320 to 639 is slot 1.
		/// </summary>
		private unsafe int what_message_selected (int x)
		{
			uint slot = 0U;
			uint start_cell = 0U;
			int slot_offset = 0;
			while (true)
			{
				byte* slot_base = (byte*) can_ch + slot_offset;
				if (*(int*)(slot_base + 8) != 0)
				{
					uint item_bytes = get_item_bytes(*(ushort*)(slot_base + 12));
					double item_left = (double)rectbyte[0].Width * start_cell;
					if (x >= item_left && x < item_left + (double)rectbyte[0].Width * item_bytes)
					{
						return (int)slot;
					}

					start_cell += item_bytes;
				}

				++slot;
				slot_offset += 16;
				if (slot_offset >= 32)
				{
					return -1;
				}
			}
		}

		private void pkt_pb_MouseClick (object sender, MouseEventArgs e)
		{
			int slot = what_message_selected(e.X);
			if (slot >= 0)
			{
				// The old state is read before any clearing, so a plain click on the only selected
				// item deselects it; holding Ctrl toggles it without touching the others.
				bool was_selected = selecteditem[slot];
				if ((Control.ModifierKeys & Keys.Control) == 0)
					clear_selections();
				selecteditem[slot] = !was_selected;
				draw_bar(false);
			}
		}

		private unsafe void edit_ind (uint ind)
		{
			bool hideascii;
			uint slot_offset = ind * 16;
			// The bytes this item could use: its own size plus the payload still free. The uint
			// subtraction can wrap in between, but adding 8 brings it back. Two 4-byte items give
			// 4-8+8 = 4, which hides ASCII; one 8-byte item gives 8.
			uint room = get_item_bytes(*(ushort*)(slot_offset + (byte*)can_ch + 12)) - this.get_bytes_used() + 8;
			hideascii = room < 8U;

			// The dialog reads the slot in place, and only OK writes it back; the bar is redrawn
			// with selections cleared either way.
			canbus_data_v2_dlg dlg1 = new canbus_data_v2_dlg(hideascii, (can_ch_dat_tmp_v2 *)(slot_offset + (byte*)can_ch + 8));
			if (dlg1.ShowDialog() == DialogResult.OK)
				dlg1.get_txdatacfg((can_ch_dat_tmp_v2*)(slot_offset + (byte*)can_ch + 8));
			draw_bar(true);
		}

		private void pkt_pb_MouseDoubleClick (object sender, MouseEventArgs e)
		{
			// A double-click on an item edits it; on empty bar space it adds a new item instead.
			int slot = what_message_selected(e.X);
			if (slot >= 0)
				edit_ind((uint)slot);
			else
				add_but_Click(sender, e);
		}

		private uint selecteditems ()
		{
			uint slot = 0U;
			uint count = 0U;
			do
			{
				if (selecteditem[slot])
				{
					count++;
				}

				++slot;
			} while (slot < 2);

			return count;
		}

		/// <summary>
		/// Edits the single selected item; with no single selection, it edits slot 0 only when
		/// exactly one item exists, and otherwise does nothing.
		/// </summary>
		private void edit_but_Click (object sender, EventArgs e)
		{
			uint slot = 0U;
			if (selecteditems() == 1U)
			{
				while (slot < 2U && !selecteditem[slot])
				{
					++slot;
				}

				if (slot < 2U)
					edit_ind(slot);
			}
			else if (items_added() == 1U)
			{
				edit_ind(0U);
			}
		}

		private unsafe void add_but_Click (object sender, EventArgs e)
		{
			uint bytes_used = get_bytes_used();
			// Either condition blocks adding: both slots are taken, or the eight bytes are full.
			if (items_added() == 2U || bytes_used >= 8U)
			{
				MessageBox.Show("No room for another data item", ch_lab.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Items are packed from slot 0, so the first empty slot follows the items added. ASCII
			// takes all eight bytes, so it is hidden once any byte is used.
			uint slot_offset = items_added() * 16;
			canbus_data_v2_dlg dlg1 = new canbus_data_v2_dlg(bytes_used != 0U);
			if (dlg1.ShowDialog() == DialogResult.OK)
				dlg1.get_txdatacfg((can_ch_dat_tmp_v2 *)(slot_offset + (byte*)can_ch + 8));
			draw_bar(true);
		}

		/// <summary>
		/// Removes the selected items, or the only item when none is selected, and moves the second
		/// slot down when the first goes, so items stay packed from slot 0.
		/// </summary>
		private unsafe void rem_but_Click (object sender, EventArgs e)
		{
			// With nothing selected and one item present, that item is removed.
			if (selecteditems() == 0U && items_added() == 1U)
				selecteditem[0] = true;
			// Slot 1 is cleared before slot 0 is replaced by it; with both selected, slot 0 takes
			// the already empty slot 1, so both end up empty.
			if (selecteditem[1])
				can_ch->dat1 = new can_ch_dat_tmp_v2();
			if (selecteditem[0])
			{
				can_ch->dat0 = can_ch->dat1;
				can_ch->dat1 = new can_ch_dat_tmp_v2();
			}

			draw_bar(true);
		}

		/// <summary>
		/// Whole-channel selection check box; it is separate from the per-item selection in the
		/// bar.
		/// </summary>
		public bool ctrl_selected
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return select_cb.Checked;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				select_cb.Checked = value;
			}
		}

		public bool changed_data_flag
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return chngd_data_cb.Checked;
			}

			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				chngd_data_cb.Checked = value;
			}
		}

		public int mb_id
		{
			get
			{
				// Any text that does not parse, or an ID that validate_id rejects for the current
				// ID mode, reads as -1.
				if (int.TryParse(id_tb.Text, out int id) && canbus_id_check.validate_id((uint)id, enhanced_id_on))
					return id;

				return -1;
			}

			set
			{
				id_tb.Text = value.ToString();
			}
		}

		public canbus_freq freq
		{
			get
			{
				// The index maps through lookupfreq; with no selection the getter returns
				// errorstate.
				if (freq_cb.SelectedIndex >= 0)
					return lookupfreq[freq_cb.SelectedIndex];
				return canbus_freq.errorstate;
			}

			set
			{
				// Linear search for value; when it is not found, index ends at Count and the
				// current selection stays unchanged.
				int index = 0;
				if (0 < lookupfreq.Count)
				{
					while (lookupfreq[index] != value)
					{
						++index;

						if (index >= lookupfreq.Count)
						{
							break;
						}
					}
				}

				if (index < lookupfreq.Count)
					freq_cb.SelectedIndex = index;
			}
		}

		/// <summary>
		/// Picks the first listed rate that is positive and not above freqval, which is the largest
		/// such rate given the descending order; 300 gives RPS200. Zero or a negative value gives
		/// SampleRate.
		/// </summary>
		private void freq_from_val (int freqval)
		{
			int index = 0;
			if (freqval > 0)
			{
				while (index < lookupfreq.Count && ((int)lookupfreq[index] < 1 || (int)lookupfreq[index] > freqval))
				{
					++index;
				}

				if (index < lookupfreq.Count)
					freq = lookupfreq[index];
			}
			else
			{
				freq = canbus_freq.SampleRate;
			}
		}

		private unsafe uint get_frequency ()
		{
			int slot_offset;
			uint rate = 0U;
			// A positive code is itself the rate, and SampleRate takes the highest transducer rate
			// among the filled slots. RTR and errorstate give 0.
			if ((int)freq > 0)
			{
				return (uint)freq;
			}
			else if ((int)freq == 0)
			{
				slot_offset = 0;
				do
				{
					uint dataid = *(uint*)(slot_offset + (byte*)can_ch + 8);
					if (dataid != 0U && tran_base.transducer_sample_rates.get_rate(dataid) > rate)
					{
						rate = tran_base.transducer_sample_rates.get_rate(dataid);
					}

					slot_offset += 16;
				} while (slot_offset < 32);

				return rate;
			}

			return 0U;
		}

		public uint bitspersec ()
		{
			if (this.get_bytes_used() != 0U)
			{
				int overhead_bits;
				if (enhanced_id)
				{
					// Fixed frame bits added to the payload bits: 67 with an enhanced ID, 47
					// otherwise.
					overhead_bits = 67;
				}
				else
				{
					overhead_bits = 47;
				}

				uint rate = this.get_frequency();
				// For example, 8 bytes with a standard ID at 100 records per second gives
				// (64+47)*100 = 11100 bits per second. The checked cast throws OverflowException
				// if the frame size overflows, but the final product is not checked.
				int frame_bits = checked ((int)get_bytes_used() * 8 + overhead_bits);
				return rate * (uint)frame_bits;
			}

			return 0U;
		}

		private void freq_cb_SelectedIndexChanged (object sender, EventArgs e)
		{
			// RTR has no changed-data mode, so the box is unchecked and locked; any other rate
			// unlocks it.
			if (freq == canbus_freq.RTR)
			{
				chngd_data_cb.Enabled = false;
				chngd_data_cb.Checked = false;
			}
			else
			{
				chngd_data_cb.Enabled = true;
			}

			raise_update_selection(this, new EventArgs());
		}

		/// <summary>
		/// Puts each message on its own line with the channel label in front, such as "CH2: Invalid
		/// ID".
		/// </summary>
		private string add_error (string str, string mess)
		{
			if (str != "")
			{
				str += Environment.NewLine;
			}

			return str + ch_lab.Text + ": " + mess;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool validate (ref string errorstr)
		{
			// Every check runs and appends its own message, so the caller sees all problems at
			// once rather than only the first.
			bool valid = true;
			if (mb_id == -1)
			{
				errorstr = add_error(errorstr, "Invalid ID");
				valid = false;
			}

			if (freq == canbus_freq.errorstate)
			{
				errorstr = add_error(errorstr, "Invalid frequency");
				valid = false;
			}

			if (this.get_bytes_used() == 0U)
			{
				errorstr = add_error(errorstr, "No data selected");
				valid = false;
			}

			return valid;
		}

		/// <summary>
		/// Writes the channel into dst: the two data slots as held, Canid from the message ID, the
		/// rate code, and flag bit 0x0001 from the changed-data box.
		/// </summary>
		public unsafe void get_cfg (candat_ch_tmp_v2 * dst)
		{
			*dst = *can_ch;
			// An invalid ID reads -1 and is stored as 0xFFFFFFFF; callers are expected to run
			// validate first.
			dst->Canid = (uint)mb_id;
			dst->freq = (short)freq;
			// Only bit 0 is changed; every other flag bit is kept from the held record.
			dst->flags = (ushort)(changed_data_flag ? dst->flags | 1 : dst->flags & ~1);
		}
	}
}
