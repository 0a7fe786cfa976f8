/* A time field over an integer DataField (Volunteers > Activities > a time slot's From/To, kept as hhmm):
   the record's 1130 shows as 11:30, and 09:00 typed goes back as 900 (it went as "09:00", which the server could not coerce). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));

test('a time field of an integer DataField shows hhmm as hh:mm and sends the time typed as hhmm', async () => {
    const view = { DataFields: { BeginTime: { PropertyName: 'BeginTime', Type: 'integer' } }, States: { E: { Command: 'EDIT', LayoutCommand: 'F' } },
        Actions: { Save: { ActionType: 'action', Command: 'SAVE' } },
        Layouts: { F: { LayoutCommand: 'F', TopToolbar: [{ Type: 'button', PropertyName: 'Save' }], Items: [{ Type: 'field', FieldType: 'timefield', PropertyName: 'BeginTime' }] } } };
    const c = load(f => f.view ? view : { List: [{ BeginTime: 1130 }] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'A', 'EDIT', {});
    assert.strictEqual(el.find('[data-prop=BeginTime]').val(), '11:30');
    el.find('[data-prop=BeginTime]').val('09:00').trigger('change');
    el.find('[data-action=Save]').click(); await settle();
    assert.strictEqual(JSON.parse(c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'SAVE')[0].parameters).BeginTime, 900);
});
