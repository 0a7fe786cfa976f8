/* A chart field draws its series as bars with their labels and values (a lead chart), a pie chart as slices. */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

test('a bar chart draws each series under its category with its value', async () => {
    const view = { DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' } },
        Layouts: { L: { LayoutCommand: 'L', Items: [{ Type: 'field', FieldType: 'barchart', DataPropertyName: 'Data', CategoryPropertyName: 'Categories' }] } } };
    const record = { Categories: [{ ID: 1, Title: 'This year' }], Data: [{ Title: 'Application Submitted', Data: [{ DateTimeInTicks: 1, Value: 2 }] }] };
    const c = load(f => f.view ? view : f.action ? { List: [record] } : { List: [] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    for (let i = 0; i < 150 && !el.find('.tw-chart-row').length; i++) await new Promise(r => setTimeout(r, 20));
    assert.strictEqual(el.find('.tw-chart-group').text(), 'This year');
    assert.strictEqual(el.find('.tw-chart-label').text() + ' ' + el.find('.tw-chart-value').text(), 'Application Submitted 2');
});

test('a pie chart draws each point as a slice with its share of the total', async () => {
    const view = { DataFields: {}, States: { S: { Command: 'S', LayoutCommand: 'L' } },
        Layouts: { L: { LayoutCommand: 'L', Items: [{ Type: 'field', FieldType: 'piechart', DataPropertyName: 'PieChartData', CategoryPropertyName: 'Categories' }] } } };
    const record = { PieChartData: ['Inquiry Submitted', 'Inquiry On Hold', 'Initial Contact Completed', 'Application Decision Waitlisted'].map((t, i) => ({ Category: t, Data: 1, Order: i, GoalMet: false })) };
    const c = load(f => f.view ? view : f.action ? { List: [record] } : { List: [] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    c.$tw.launch(el, 'V', 'S', {});
    for (let i = 0; i < 150 && !el.find('.tw-chart-row').length; i++) await new Promise(r => setTimeout(r, 20));
    assert.strictEqual(el.find('.tw-chart-pie').length, 1);
    assert.strictEqual(el.find('.tw-chart-row').first().text(), 'Inquiry Submitted 1 (25%)');
});
