/*
 * Turns a flat table of string parameters for one main node into a MainNode element under a root
 * element supplied by the caller. Child sections such as node_info, clock_details, tdm, gpio,
 * subnodes and peripherals are written in a fixed order. WriteMainNodeNCDtoXML walks those
 * sections and hands the common one-attribute element to AddParam and each converter device to
 * WriteDevice. All three share the same document and table, and the chip value decides which
 * optional entries appear. Every lookup in the filled branch uses the dictionary indexer, so a
 * missing key throws KeyNotFoundException after a partial tree is already attached to root.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
	public static partial class MainNode_242x_Imex
	{
		public static void WriteMainNodeNCDtoXML(System.Collections.Generic.Dictionary<string, string> ExportNodeParam,
			string sVersion, ref XmlDocument xmlDoc, XmlNode root)
		{
			XmlElement main_node = xmlDoc.CreateElement("MainNode");
			root.AppendChild(main_node);
			// Only a main node marked as retrieved ("1") gets any content; otherwise an empty
			// MainNode element is still appended to root. GetMainNodeNCD fills the table under
			// other keys and sets no "retrieved_mnode", so such a table also leaves it empty.
			if (ExportNodeParam.TryGetValue("retrieved_mnode", out string sRetrieved) && sRetrieved == "1")
			{
				// The version attribute comes from the sVersion argument, not from the table; the
				// table's own "version" entry is written separately inside node_info.
				main_node.SetAttribute("version", sVersion);
				main_node.SetAttribute("retrieved_mnode", ExportNodeParam["retrieved_mnode"]);
				main_node.SetAttribute("model_type", ExportNodeParam["model_type"]);
				main_node.SetAttribute("model", ExportNodeParam["model"]);
				// The chip is read once and compared below against A2BConstants names with
				// ordinary string equality, so a value differing only in case matches none of the
				// optional branches.
				String chip = ExportNodeParam["chip"];
				main_node.SetAttribute("chip", ExportNodeParam["chip"]);
				main_node.SetAttribute("slave_id", ExportNodeParam["slave_id"]);
				main_node.SetAttribute("vendor_id", ExportNodeParam["vendor_id"]);

				// node identification
				XmlElement node_info = xmlDoc.CreateElement("node_info");
				main_node.AppendChild(node_info);
				AddParam(xmlDoc, node_info, ExportNodeParam, "product_id");
				AddParam(xmlDoc, node_info, ExportNodeParam, "version");
				AddParam(xmlDoc, node_info, ExportNodeParam, "capability");
				AddParam(xmlDoc, node_info, ExportNodeParam, "chip_rev");
				// Only node_id is written under the element name info_param; the other node_info
				// entries use the default element name param.
				AddParam(xmlDoc, node_info, ExportNodeParam, "node_id", "info_param");

				// clock
				XmlElement clock_details = xmlDoc.CreateElement("clock_details");
				main_node.AppendChild(clock_details);
				// With "xtal" only clk_src is written and no other clock key is read. Any other
				// value goes to three independent selector checks, followed by clk_cfg.
				if (ExportNodeParam["clk_src"] == "xtal")
				{
					AddParam(xmlDoc, clock_details, ExportNodeParam, "clk_src", "clock_param");
				}
				else
				{
					// The pll, ext_clk and sync checks are not exclusive, and each one that
					// matches writes its own clk_src element. For example, pll_sel "pll" together
					// with sync_sel "sync" gives two clk_src clock_param elements. If none match,
					// only clk_cfg is written.
					if (ExportNodeParam["pll_sel"] == "pll")
					{
						AddParam(xmlDoc, clock_details, ExportNodeParam, "clk_src", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "pll_sel", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "pll_n", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "pll_m", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "pll_np", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "p0_div", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "c0_cdiv", "clock_param");
					}
					if (ExportNodeParam["ext_clk_sel"] == "ext_clk")
					{
						AddParam(xmlDoc, clock_details, ExportNodeParam, "clk_src", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "ext_clk_sel", "clock_param");
						// One clock_param element carries all eight divider attributes,
						// ch0_clk_div through ch7_clk_div, instead of one element per channel.
						XmlElement clk_div = xmlDoc.CreateElement("clock_param");
						clock_details.AppendChild(clk_div);
						for (int ch = 0; ch < 8; ch++)
						{
							string key = "ch" + ch.ToString() + "_clk_div";
							clk_div.SetAttribute(key, ExportNodeParam[key]);
						}
					}
					if (ExportNodeParam["sync_sel"] == "sync")
					{
						AddParam(xmlDoc, clock_details, ExportNodeParam, "clk_src", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "sync_sel", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "sync_div", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "pll_m", "clock_param");
						AddParam(xmlDoc, clock_details, ExportNodeParam, "pll_np", "clock_param");
					}
					AddParam(xmlDoc, clock_details, ExportNodeParam, "clk_cfg", "clock_param");
				}

				// tdm
				var tdm = xmlDoc.CreateElement("tdm");
				main_node.AppendChild(tdm);
				AddParam(xmlDoc, tdm, ExportNodeParam, "tdm_mode");
				AddParam(xmlDoc, tdm, ExportNodeParam, "tdm_chans");
				AddParam(xmlDoc, tdm, ExportNodeParam, "syn_width");
				AddParam(xmlDoc, tdm, ExportNodeParam, "tx_edge");
				AddParam(xmlDoc, tdm, ExportNodeParam, "rx_edge");
				// tdm_dynamic_link is written, and so must exist in the table, only for the 24x,
				// 24xV and 204 chips. For other chips the key is never read.
				if (chip == A2BConstants.GridPhantomName_24x ||
				    chip == A2BConstants.GridPhantomName_24xV ||
				    chip == A2BConstants.GridPhantomName_204)
				{
					AddParam(xmlDoc, tdm, ExportNodeParam, "tdm_dynamic_link");
				}
				AddParam(xmlDoc, tdm, ExportNodeParam, "txdly");
				AddParam(xmlDoc, tdm, ExportNodeParam, "rxdly");
				AddParam(xmlDoc, tdm, ExportNodeParam, "slotsize");
				AddParam(xmlDoc, tdm, ExportNodeParam, "txdis");
				AddParam(xmlDoc, tdm, ExportNodeParam, "ext_mclk_en");
				AddParam(xmlDoc, tdm, ExportNodeParam, "ext_sclk_en");
				AddParam(xmlDoc, tdm, ExportNodeParam, "extsync_rx_en");
				AddParam(xmlDoc, tdm, ExportNodeParam, "extsync_tx_en");
				// pdm nests a pdm_ctl element that holds pdm_en, pdm_rate and pdm_ch, while
				// pdm_hpf and pdm_dly sit directly under pdm after it.
				XmlElement pdm = xmlDoc.CreateElement("pdm");
				tdm.AppendChild(pdm);
				XmlElement pdm_ctl = xmlDoc.CreateElement("pdm_ctl");
				pdm.AppendChild(pdm_ctl);
				AddParam(xmlDoc, pdm_ctl, ExportNodeParam, "pdm_en");
				AddParam(xmlDoc, pdm_ctl, ExportNodeParam, "pdm_rate");
				AddParam(xmlDoc, pdm_ctl, ExportNodeParam, "pdm_ch");
				AddParam(xmlDoc, pdm, ExportNodeParam, "pdm_hpf");
				AddParam(xmlDoc, pdm, ExportNodeParam, "pdm_dly");

				// status
				XmlElement status = xmlDoc.CreateElement("status");
				main_node.AppendChild(status);
				AddParam(xmlDoc, status, ExportNodeParam, "orig_up_slot");
				AddParam(xmlDoc, status, ExportNodeParam, "primary_up_slot");
				AddParam(xmlDoc, status, ExportNodeParam, "comm_switch_status");
				AddParam(xmlDoc, status, ExportNodeParam, "dn_slots");
				AddParam(xmlDoc, status, ExportNodeParam, "up_slots");
				AddParam(xmlDoc, status, ExportNodeParam, "resp_cycles");

				// gpio
				var gpio = xmlDoc.CreateElement("gpio");
				main_node.AppendChild(gpio);
				for (int n = 0; n < 8; n++)
				{
					string gpio_key = "gpio" + n.ToString();
					// AddParam returns the new element so that mode-specific attributes land on
					// the same element. For example, gpio3 = "pin_mode" yields param
					// gpio3="pin_mode" pin=… level=…, and "addr_mode" adds only addr. Any other
					// mode writes just the mode attribute and reads no extra keys.
					XmlElement gpio_param = AddParam(xmlDoc, gpio, ExportNodeParam, gpio_key);
					if (ExportNodeParam[gpio_key] == "pin_mode")
					{
						gpio_param.SetAttribute("pin", ExportNodeParam[gpio_key + "_pin"]);
						gpio_param.SetAttribute("level", ExportNodeParam[gpio_key + "_level"]);
					}
					else if (ExportNodeParam[gpio_key] == "addr_mode")
					{
						gpio_param.SetAttribute("addr", ExportNodeParam[gpio_key + "_addr"]);
					}
				}
				AddParam(xmlDoc, gpio, ExportNodeParam, "gpio_od");
				// analog_dig_gpio is written only for the 204 chip, placed between gpio_od and
				// gpio_inv.
				if (chip == A2BConstants.GridPhantomName_204)
				{
					AddParam(xmlDoc, gpio, ExportNodeParam, "analog_dig_gpio");
				}
				AddParam(xmlDoc, gpio, ExportNodeParam, "gpio_inv");
				AddParam(xmlDoc, gpio, ExportNodeParam, "gpio_den");

				// i2c
				if (chip != A2BConstants.GridPhantomName_245)
				{
					// The whole i2c_cfg section is left out for the 245 chip. Other chips get the
					// four base entries, and the 24x, 242, 2292, 2294 and 204 chips also get five
					// management entries.
					XmlElement i2c_cfg = xmlDoc.CreateElement("i2c_cfg");
					main_node.AppendChild(i2c_cfg);
					AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "port_en");
					AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "timer_en");
					AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "prescale");
					AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "period");
					if (chip == A2BConstants.GridPhantomName_24x ||
					    chip == A2BConstants.GridPhantomName_242 ||
					    chip == A2BConstants.GridPhantomName_2292 ||
					    chip == A2BConstants.GridPhantomName_2294 ||
					    chip == A2BConstants.GridPhantomName_204)
					{
						AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "retries");
						AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "mgmt_i2c_glitch_filt_en");
						AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "mgmt_timeout_en");
						AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "mgmt_i2c_addr_scan");
						AddParam(xmlDoc, i2c_cfg, ExportNodeParam, "mgmt_i2c_dly_speed");
					}
				}

				// control
				var control = xmlDoc.CreateElement("control");
				main_node.AppendChild(control);
				AddParam(xmlDoc, control, ExportNodeParam, "control_en");
				AddParam(xmlDoc, control, ExportNodeParam, "sigma_delta");
				AddParam(xmlDoc, control, ExportNodeParam, "slave_resp_delay");
				AddParam(xmlDoc, control, ExportNodeParam, "bcast_resp_count");
				AddParam(xmlDoc, control, ExportNodeParam, "resp_mode");
				AddParam(xmlDoc, control, ExportNodeParam, "unattach_disable_buscont");
				AddParam(xmlDoc, control, ExportNodeParam, "ifault_resp_delay");
				AddParam(xmlDoc, control, ExportNodeParam, "etr_ndef");
				AddParam(xmlDoc, control, ExportNodeParam, "residual_ldg_err");
				AddParam(xmlDoc, control, ExportNodeParam, "ntype_ldg_err");
				AddParam(xmlDoc, control, ExportNodeParam, "residual_ldg_noresp");
				AddParam(xmlDoc, control, ExportNodeParam, "auto_discover");
				AddParam(xmlDoc, control, ExportNodeParam, "reserve_slots");
				AddParam(xmlDoc, control, ExportNodeParam, "node_addr");
				AddParam(xmlDoc, control, ExportNodeParam, "no_dscvry_rsp");
				AddParam(xmlDoc, control, ExportNodeParam, "itx_mode");
				AddParam(xmlDoc, control, ExportNodeParam, "endpoint_ctl");
				AddParam(xmlDoc, control, ExportNodeParam, "turn_end");

				// sub nodes and their slot maps
				XmlElement subnodes = xmlDoc.CreateElement("subnodes");
				main_node.AppendChild(subnodes);
				// Sub nodes run from 1 to 7, with no subnode0. Each one yields a subnodeN_cfg
				// holding subnodeN, subnodeN_en and a nodeN_slots element with one param carrying
				// chN_slot0 through chN_slot7. That makes 7 × 8 = 56 slot keys that must exist.
				for (int node = 1; node < 8; node++)
				{
					string node_key = "subnode" + node.ToString();
					XmlElement subnode_cfg = xmlDoc.CreateElement(node_key + "_cfg");
					subnodes.AppendChild(subnode_cfg);
					AddParam(xmlDoc, subnode_cfg, ExportNodeParam, node_key);
					AddParam(xmlDoc, subnode_cfg, ExportNodeParam, node_key + "_en");
					XmlElement slot_map = xmlDoc.CreateElement("node" + node.ToString() + "_slots");
					subnode_cfg.AppendChild(slot_map);
					XmlElement slots = xmlDoc.CreateElement("param");
					slot_map.AppendChild(slots);
					for (int slot = 0; slot < 8; slot++)
					{
						string key = "ch" + node.ToString() + "_slot" + slot.ToString();
						slots.SetAttribute(key, ExportNodeParam[key]);
					}
				}

				// adc / dac
				XmlElement adc_dac = xmlDoc.CreateElement("adc_dac");
				main_node.AppendChild(adc_dac);
				AddParam(xmlDoc, adc_dac, ExportNodeParam, "master_adc_en");
				AddParam(xmlDoc, adc_dac, ExportNodeParam, "master_dac_en");
				AddParam(xmlDoc, adc_dac, ExportNodeParam, "master_tws_adc_en");
				AddParam(xmlDoc, adc_dac, ExportNodeParam, "master_tws_dac_en");
				AddParam(xmlDoc, adc_dac, ExportNodeParam, "dev_router");
				AddParam(xmlDoc, adc_dac, ExportNodeParam, "adc_filter");

				var master_mt_node_cfg = xmlDoc.CreateElement("master_mt_node_cfg");
				main_node.AppendChild(master_mt_node_cfg);
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "dac_filter");
				// tws_adc_filter is written only for the 20x, 24x, 24xV and 204 chips, while
				// dac_filter and tws_dac_filter are written for every chip.
				if (chip == A2BConstants.GridPhantomName_20x ||
				    chip == A2BConstants.GridPhantomName_24x ||
				    chip == A2BConstants.GridPhantomName_24xV ||
				    chip == A2BConstants.GridPhantomName_204)
				{
					AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "tws_adc_filter");
				}
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "tws_dac_filter");
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "master_adc_ch_mt_en");
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "master_dac_ch_mt_en");
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "itdm_map");
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "ch0_render");
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "ch1_render");
				AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "auto_discover_en");
				// These three mute and mapping extras are added only for the 24x, 24xV and 204
				// chips, after auto_discover_en.
				if (chip == A2BConstants.GridPhantomName_24x ||
				    chip == A2BConstants.GridPhantomName_24xV ||
				    chip == A2BConstants.GridPhantomName_204)
				{
					AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "ch0_def_mt_en");
					AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "ch1_def_mt_en");
					AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "ch2_def_mt_en");
					AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "itdm2_map");
					AddParam(xmlDoc, master_mt_node_cfg, ExportNodeParam, "daisychain_stamp_en");
				}

				// attached converter devices
				XmlElement peripherals = xmlDoc.CreateElement("peripherals");
				main_node.AppendChild(peripherals);

				// int.Parse throws FormatException on a non-numeric count. A count of zero or
				// below writes an empty adcs element, and adc_num copies the raw string rather
				// than the parsed number.
				int adc_count = int.Parse(ExportNodeParam["adc_count"]);
				XmlElement adcs = xmlDoc.CreateElement("adcs");
				peripherals.AppendChild(adcs);
				adcs.SetAttribute("adc_num", ExportNodeParam["adc_count"]);
				for (int i = 0; i < adc_count; i++)
				{
					// Device prefixes are adc_0, adc_1 and so on up to adc_count − 1, so the table
					// needs one full key set per index.
					WriteDevice(xmlDoc, adcs, "adc_device", "adc_" + i.ToString(), ExportNodeParam);
				}

				// The DAC count follows the same rules as the ADC count: a parse failure throws,
				// and a value of zero or below leaves dacs empty.
				int dac_count = int.Parse(ExportNodeParam["dac_count"]);
				XmlElement dacs = xmlDoc.CreateElement("dacs");
				peripherals.AppendChild(dacs);
				dacs.SetAttribute("dac_num", ExportNodeParam["dac_count"]);
				for (int i = 0; i < dac_count; i++)
				{
					WriteDevice(xmlDoc, dacs, "dac_device", "dac_" + i.ToString(), ExportNodeParam);
				}
			}
		}

		/// <summary>
		/// Each call creates and appends a fresh element, even when the same key was written
		/// before. The element is attached before its single attribute is set, so a missing key
		/// throws and leaves an empty element in the tree. The returned element lets callers add
		/// further attributes to it.
		/// </summary>
		private static XmlElement AddParam(XmlDocument xmlDoc, XmlElement parent,
			Dictionary<string, string> ExportNodeParam, string key, string elementName = "param")
		{
			XmlElement param = xmlDoc.CreateElement(elementName);
			parent.AppendChild(param);
			param.SetAttribute(key, ExportNodeParam[key]);
			return param;
		}

		/// <summary>
		/// Table keys are built by plain concatenation with the prefix, and only some suffixes
		/// start with an underscore. For prefix "adc_0" it reads "adc_0model_type", "adc_0name",
		/// "adc_0_i2c_addr", "adc_0_channels", "adc_0_tdm_slot", "adc_0_fs", "adc_0bit_depth" and
		/// "adc_0gain". The table must use exactly these spellings.
		/// </summary>
		private static void WriteDevice(XmlDocument xmlDoc, XmlElement parent, string elementName, string prefix,
			Dictionary<string, string> ExportNodeParam)
		{
			XmlElement device = xmlDoc.CreateElement(elementName);
			parent.AppendChild(device);
			device.SetAttribute("model_type", ExportNodeParam[prefix + "model_type"]);
			device.SetAttribute("name", ExportNodeParam[prefix + "name"]);
			// The XML attribute names differ from the table suffixes: _i2c_addr becomes addr,
			// _channels becomes ch_count, _tdm_slot becomes slot and _fs becomes sample_rate.
			device.SetAttribute("addr", ExportNodeParam[prefix + "_i2c_addr"]);
			device.SetAttribute("ch_count", ExportNodeParam[prefix + "_channels"]);
			device.SetAttribute("slot", ExportNodeParam[prefix + "_tdm_slot"]);
			device.SetAttribute("sample_rate", ExportNodeParam[prefix + "_fs"]);
			device.SetAttribute("bit_depth", ExportNodeParam[prefix + "bit_depth"]);
			device.SetAttribute("gain", ExportNodeParam[prefix + "gain"]);
		}
	}
}
