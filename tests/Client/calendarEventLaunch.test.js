/* A calendar's event that names a view (the volunteer portal's Date-Specific Opportunities Calendar, whose slots open
   ActivityTimeSlotView's SIGNUPOCCURRENCE) opens that state with the event's Parameters in a window; it was drawn as plain text. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));

test('a calendar event with a ViewName opens its StateCommand with its Parameters in a window', async () => {
    const cal = { DataFields: {}, States: { C: { Command: 'CALENDARS', LayoutCommand: 'CAL' }, P: { Command: 'POPULATE', LayoutCommand: 'CAL' } },
        Layouts: { CAL: { LayoutCommand: 'CAL', Items: [{ Type: 'container', ContainerType: 'calendar', CalendarStateCommand: 'CALENDARS' }] } } };
    const slot = { DataFields: {}, States: { S: { Command: 'SIGNUPOCCURRENCE', LayoutCommand: 'F' } }, Layouts: { F: { LayoutCommand: 'F', Items: [] } } };
    const c = load(f => f.view ? (JSON.parse(f.view).View === 'Cal' ? cal : slot) : { List: {
        CALENDARS: [{ CalendarID: 't1', Title: 'Library Help' }],
        POPULATE: [{ CalendarID: 't1', StartDate: 'new Date(1797584400000)', Title: 'Shelving Shift (Book Fair)', ViewName: 'Slot', StateCommand: 'SIGNUPOCCURRENCE',
            Parameters: { ActivityTimeSlotID: 'a1', OccurrenceID: 'o1' }, Launch: { Type: 'window' } }],
        SIGNUPOCCURRENCE: [{}] }[JSON.parse(f.action).Command] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'Cal', 'POPULATE', {}); await settle();
    el.find('.tw-calendar-days li').first().click(); await settle();
    const asked = c.posts.filter(f => f.action && JSON.parse(f.action).Command === 'SIGNUPOCCURRENCE')[0];
    assert.deepStrictEqual([JSON.parse(asked.action).View, JSON.parse(asked.parameters).OccurrenceID], ['Slot', 'o1']);
    assert.strictEqual(c.$('.tw-modal-title').text(), 'Shelving Shift (Book Fair)');
});
