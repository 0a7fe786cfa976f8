/* An action that CausesDataChange and closes its window (ActivityTimeSlotView's DOSIGNUPS) has the page's views whose layout
   ListenForDataChanges and whose state operates on a type it changes (the volunteer portal's Summary) asked again (main.js). */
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
