/* An action that CausesDataChange and closes its window (ActivityTimeSlotView's DOSIGNUPS) has the page's views whose layout
   ListenForDataChanges and whose state operates on a type it changes (the volunteer portal's Summary) asked again (main.js); one that a
   list row's link opened has the row's form drawn again in its own place. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));

test('a closing action that changes data reloads the listening views of its OperatingOnTypes', async () => {
    const form = (state, listen, extra) => ({ DataFields: {}, States: { S: Object.assign({ Command: state, LayoutCommand: 'F' }, extra) }, Layouts: { F: { LayoutCommand: 'F', ListenForDataChanges: listen, Items: [] } } });
    const views = { Summary: form('MYSUMMARY', true, { OperatingOnTypes: ['Signup'] }), Misc: form('MISC', true, { OperatingOnTypes: ['WorkLog'] }),
        Slot: Object.assign(form('SIGNUPOCCURRENCE', false), { Actions: { DoSignups: { ActionType: 'action', Command: 'DOSIGNUPS', Close: true, HasMethod: true, CausesDataChange: true, OperatingOnTypes: ['Signup'] } } }) };
    const c = load(f => f.view ? views[JSON.parse(f.view).View] : { List: [{}] });
    for (const v of ['Summary', 'Misc']) await c.$tw.launch(c.$('<div></div>').appendTo(c.window.document.body), v, null, {});
    await c.$tw.launchWindow('Slot', 'SIGNUPOCCURRENCE', {}, 'Signups', null);
    c.$tw.invoke(c.$('.tw-modal .tw-view-root').data('tw-inst'), 'DoSignups'); await settle();
    const asked = c.posts.filter(f => f.action).map(f => JSON.parse(f.action).Command);
    assert.deepStrictEqual(asked, ['MYSUMMARY', 'MISC', 'SIGNUPOCCURRENCE', 'DOSIGNUPS', 'MYSUMMARY']);
    assert.strictEqual(c.$('.tw-modal').length, 0);
});

test('the listening view a closing window was opened from is asked again once, by the close', async () => {
    const form = (state, listen) => ({ DataFields: {}, States: { S: { Command: state, LayoutCommand: 'F' } }, Layouts: { F: { LayoutCommand: 'F', ListenForDataChanges: listen, Items: [] } } });
    const views = { Cal: form('POPULATE', true), Slot: Object.assign(form('SIGNUPOCCURRENCE', false), { Actions: { DoSignups: { ActionType: 'action', Command: 'DOSIGNUPS', Close: true, HasMethod: true, CausesDataChange: true } } }) };
    views.Cal.States.S.OperatingOnTypes = ['Signup']; views.Slot.Actions.DoSignups.OperatingOnTypes = ['Signup'];
    const c = load(f => f.view ? views[JSON.parse(f.view).View] : { List: [{}] });
    const cal = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(cal, 'Cal', null, {});
    await c.$tw.launchWindow('Slot', 'SIGNUPOCCURRENCE', {}, 'Signups', cal.data('tw-inst'));
    c.$tw.invoke(c.$('.tw-modal .tw-view-root').data('tw-inst'), 'DoSignups'); await settle();
    assert.deepStrictEqual(c.posts.filter(f => f.action).map(f => JSON.parse(f.action).Command), ['POPULATE', 'SIGNUPOCCURRENCE', 'DOSIGNUPS', 'POPULATE']);
});

test("a window a list row's link opened has the row's form drawn again in its own place once it saves and closes (the portal's Sign Up, a Quick Signups row's Signup)", async () => {
    const views = { SignUp: { DataFields: {}, States: { S: { Command: 'EDITFORPORTAL', LayoutCommand: 'F' } }, Layouts: { F: { LayoutCommand: 'F', ListenForDataChanges: true,
            Items: [{ Type: 'list', PropertyName: 'Configs', Items: [{ Type: 'field', PropertyName: 'NewSignup', FieldType: 'button' }] }] } },
            ViewLinks: [{ PropertyName: 'NewSignup', ActionType: 'viewlink', GetViewNameFromPropertyName: 'SignupView', GetCommandFromPropertyName: 'SignupCommand' }] },
        Single: { DataFields: {}, States: { S: { Command: 'SINGLE', LayoutCommand: 'F' } }, Layouts: { F: { LayoutCommand: 'F', Items: [] } },
            Actions: { Save: { ActionType: 'action', Command: 'SAVE', Close: true, HasMethod: true, CausesDataChange: true } } } };
    const c = load(f => f.view ? views[JSON.parse(f.view).View] : { List: [{ Configs: [{ SignupView: 'Single', SignupCommand: 'SINGLE' }] }] });
    const form = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(form, 'SignUp', null, {});
    form.find('[data-action=NewSignup]').click(); await settle();
    c.$tw.invoke(c.$('.tw-modal .tw-view-root').data('tw-inst'), 'Save'); await settle();
    assert.deepStrictEqual(c.posts.filter(f => f.action).map(f => JSON.parse(f.action).Command), ['EDITFORPORTAL', 'SINGLE', 'SAVE', 'EDITFORPORTAL']);
    assert.deepStrictEqual([form.find('.tw-list').length, form.find('.tw-list-item .tw-panel').length], [1, 0]);
});
