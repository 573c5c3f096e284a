/*
 * Saves the window's settings (the slot and group-send pages, the templates, the sign-in and
 * the three service addresses) to dat/config.json and reads them back; puts in the default
 * templates and word lists, and takes the send times from their combos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.jaldemex;
using jaldemex.entity;
using LitJson;

namespace jaldemex.util
{
    public class ConfigUtil
    {
        // Set while init_config fills the controls, so that their change handlers do not save half a config.
        private static bool loading;

        public static void save_config(CmsForm form)
        {
            // Setting controls fires their change handlers, which call this method. While loading
            // is set, those calls return at once.
            if (loading)
            {
                return;
            }
            // Controls are read below, so a call from a worker thread is run again on the UI
            // thread.
            if (form.InvokeRequired)
            {
                form.Invoke(new Action<CmsForm>(save_config), form);
                return;
            }
            try
            {
                // The templates are copied into appBean first, so the bean matches what is saved.
                to_bean(form);
                JsonData data = new JsonData();
                // Each control from fields is stored under its field name; its type decides the
                // shape of the value.
                foreach (FieldInfo field in fields(form))
                {
                    object control = field.GetValue(form);
                    if (control is CheckBox)
                    {
                        data[field.Name] = ((CheckBox)control).Checked;
                    }
                    else if (control is RadioButton)
                    {
                        data[field.Name] = ((RadioButton)control).Checked;
                    }
                    else if (control is TextBox)
                    {
                        data[field.Name] = ((TextBox)control).Text;
                    }
                    else if (control is TrackBar)
                    {
                        data[field.Name] = ((TrackBar)control).Value;
                    }
                    else
                    {
                        // fields admits only five control types, so whatever is left here is a
                        // ComboBox.
                        ComboBox box = (ComboBox)control;
                        JsonData combo = new JsonData();
                        combo["index"] = box.SelectedIndex;
                        // Only combos whose direct parent is tabPage1 store their items. Every
                        // other combo stores just its index, so its items must already be there
                        // when the file is loaded.
                        if (box.Parent == form.tabPage1)
                        {
                            JsonData items = new JsonData();
                            items.SetJsonType(JsonType.Array);
                            foreach (SelectedItem item in box.Items)
                            {
                                JsonData one = new JsonData();
                                one["id"] = Convert.ToString(item.getId());
                                one["label"] = item.getLabel();
                                items.Add(one);
                            }
                            combo["items"] = items;
                        }
                        data[field.Name] = combo;
                    }
                }
                // The sign-in and the three addresses are stored next to the controls; init_config
                // restores them before any control.
                data["taoke_cookie"] = form.appBean.taoke_cookie;
                data["member_id"] = form.appBean.member_id;
                data["user_name"] = form.appBean.user_name;
                data["server_url"] = Constants.server_url;
                data["alimama_url"] = Constants.alimama_url;
                data["weibo_url"] = Constants.weibo_url;
                // The file is rewritten on each save. If the dat folder is missing, the write
                // throws and the error is logged.
                File.WriteAllText(form.app_path + "dat\\config.json", data.ToJson());
                LogUtil.log_call(form, "设置已保存");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "保存设置出错：" + ex.Message);
            }
        }

        public static void init_config(CmsForm form)
        {
            // Set for the whole restore, so handlers fired by setting controls do not save a
            // half-filled config.
            loading = true;
            try
            {
                string path = form.app_path + "dat\\config.json";
                // When the file is missing, "{}" is parsed, so every key falls back to the value
                // already held.
                JsonData data = JsonMapper.ToObject(File.Exists(path) ? File.ReadAllText(path) : "{}");
                // The addresses and the sign-in come first: restoring a unit combo fetches its slots.
                form.appBean.taoke_cookie = text(data, "taoke_cookie", form.appBean.taoke_cookie);
                form.appBean.member_id = text(data, "member_id", form.appBean.member_id);
                form.appBean.user_name = text(data, "user_name", form.appBean.user_name);
                Constants.server_url = text(data, "server_url", Constants.server_url);
                Constants.alimama_url = text(data, "alimama_url", Constants.alimama_url);
                Constants.weibo_url = text(data, "weibo_url", Constants.weibo_url);
                foreach (FieldInfo field in fields(form))
                {
                    // A key that is not in the file leaves its control unchanged.
                    if (!data.ContainsKey(field.Name))
                    {
                        continue;
                    }
                    JsonData value = data[field.Name];
                    object control = field.GetValue(form);
                    if (control is CheckBox)
                    {
                        ((CheckBox)control).Checked = (bool)value;
                    }
                    else if (control is RadioButton)
                    {
                        ((RadioButton)control).Checked = (bool)value;
                    }
                    else if (control is TextBox)
                    {
                        ((TextBox)control).Text = (string)value;
                    }
                    else if (control is TrackBar)
                    {
                        ((TrackBar)control).Value = (int)value;
                    }
                    else
                    {
                        ComboBox box = (ComboBox)control;
                        // Items are restored before the index, so the index refers to the restored
                        // list.
                        if (value.ContainsKey("items"))
                        {
                            box.Items.Clear();
                            foreach (JsonData one in value["items"])
                            {
                                SelectedItem item = new SelectedItem();
                                item.setId((string)one["id"]);
                                item.setLabel((string)one["label"]);
                                box.Items.Add(item);
                            }
                        }
                        // A saved -1 clears the selection, and an index past the last item is
                        // skipped.
                        if ((int)value["index"] < box.Items.Count)
                        {
                            box.SelectedIndex = (int)value["index"];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An error stops the restore at that control; the controls already set keep their
                // new values.
                LogUtil.log_call(form, "读取设置出错：" + ex.Message);
            }
            // Cleared after the catch, so a failed load does not leave saving switched off.
            loading = false;
            // An empty template gets its default, which also sets the bean's template.
            if (form.textBox_qq_template.Text == "")
            {
                ini_qq_template_default(form);
            }
            if (form.textBox_weixin_template.Text == "")
            {
                ini_weixin_template_default(form);
            }
            if (form.textBox_weibo_template.Text == "")
            {
                ini_weibo_template_default(form);
            }
            // Copies the templates and the send times from the controls into appBean.
            to_bean(form);
            sys_times(form);
        }

        public static void ini_qq_template_default(CmsForm form)
        {
            // One chained assignment sets both the text box and the bean.
            form.textBox_qq_template.Text = form.appBean.qq_template = "{文案}\r\n{标题}\r\n在售价：{价格}\r\n{优惠券}\r\n领券下单：{短链接}";
        }

        public static void ini_weixin_template_default(CmsForm form)
        {
            form.textBox_weixin_template.Text = form.appBean.weixin_template = "{标题}\r\n在售价：{价格}\r\n{优惠券}\r\n复制这条信息{口令}，打开手机淘宝即可领券";
        }

        public static void ini_weibo_template_default(CmsForm form)
        {
            form.textBox_weibo_template.Text = form.appBean.weibo_template = "{文案}\r\n{标题}\r\n{优惠券}\r\n领券下单：{短链接}";
        }

        public static void ini_qq_jiankong_guolv_template_default(CmsForm form)
        {
            // These are the filter words used by QQqunUtil.sendGroup: a message containing any of
            // these lines is not queued.
            form.textBox_qun_guolv.Text = "jd.com\r\nyangkeduo.com\r\nvip.com\r\nsuning.com";
        }

        public static void ini_qq_jiankong_del_template_default(CmsForm form)
        {
            form.textBox_qun_del.Text = "[图片]\r\n[表情]\r\n加群\r\n拉人";
        }

        public static void sys_times(CmsForm form)
        {
            // Each time comes from its combo and keeps the old value when nothing is selected.
            form.appBean.qunfa_caiji_pinlv = number(form.comboBox_cj_pinlv, form.appBean.qunfa_caiji_pinlv);
            form.appBean.qunfa_ds_s1 = number(form.comboBox_qunfa_ds_s1, form.appBean.qunfa_ds_s1);
            form.appBean.qunfa_ds_f1 = number(form.comboBox_qunfa_ds_f1, form.appBean.qunfa_ds_f1);
            form.appBean.qunfa_ds_s2 = number(form.comboBox_qunfa_ds_s2, form.appBean.qunfa_ds_s2);
            form.appBean.qunfa_ds_f2 = number(form.comboBox_qunfa_ds_f2, form.appBean.qunfa_ds_f2);
        }

        private static int number(ComboBox box, int old)
        {
            // The selected item must read as an integer, e.g. "30" gives 30; any other text throws
            // a FormatException.
            return box.SelectedIndex < 0 ? old : int.Parse(box.SelectedItem.ToString());
        }

        private static string text(JsonData data, string key, string old)
        {
            // The stored value must be a JSON string, or the cast throws.
            return data.ContainsKey(key) ? (string)data[key] : old;
        }

        private static void to_bean(CmsForm form)
        {
            form.appBean.qq_template = form.textBox_qq_template.Text;
            form.appBean.weixin_template = form.textBox_weixin_template.Text;
            form.appBean.weibo_template = form.textBox_weibo_template.Text;
        }

        // The settings controls of the slot and group-send pages, by field name; not the fields that add accounts and pids.
        private static List<FieldInfo> fields(CmsForm form)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            // GetFields reads only public fields. Contains accepts controls nested at any depth
            // under the two pages.
            foreach (FieldInfo field in typeof(CmsForm).GetFields())
            {
                Control control = field.GetValue(form) as Control;
                // Leaves out every field whose name contains "fenqun", and the microblog name and
                // password boxes, so these are never saved or restored.
                if ((control is CheckBox || control is RadioButton || control is TextBox || control is ComboBox || control is TrackBar)
                    && (form.tabPage1.Contains(control) || form.tabPage2.Contains(control))
                    && !field.Name.Contains("fenqun") && field.Name != "textBox_weibo_name" && field.Name != "textBox_weibo_pwd")
                {
                    list.Add(field);
                }
            }
            return list;
        }
    }
}
